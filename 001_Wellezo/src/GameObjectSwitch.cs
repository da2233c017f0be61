/*
 * Shows one object per string key: SetState activates every entry whose key equals the given
 * state, hides the others, skips entries with no object, and stores the state for the State
 * property.
 */
using System;
using UnityEngine;

[Serializable]
public class KeyGameObjectPair
{
  public string key;
  public GameObject gameObject;
}

public class GameObjectSwitch : MonoBehaviour
{
  public KeyGameObjectPair[] sprites;
  public GameObject Background;
  private string _State;
  public string State { get{return _State;} }

  public void SetState(string state, string iconOverride = null)
  {
    foreach(KeyGameObjectPair spriteKey in sprites) {
      if (spriteKey.gameObject != null)
      {
          spriteKey.gameObject.SetActive(state == spriteKey.key);
          // The override icon goes to each non-null entry, hidden ones included, not only the
          // entry that matches the state.
          if (iconOverride.IsNotNullOrEmpty())
          {
            UIAtlas iconAtlas = SVUIManager.Instance.GetAtlasForSpriteName(iconOverride);
            UISprite icon = spriteKey.gameObject.GetComponentInChildren<UISprite>();
            icon.atlas = iconAtlas;
            icon.SetSprite(iconOverride);
          }
      }    
    }
    _State = state;
  }
}
