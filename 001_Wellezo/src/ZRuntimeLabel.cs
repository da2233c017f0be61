/*
 * Copies the runtime value for ZRuntimeKey into Label every frame, falling back to an empty
 * string.
 */
using UnityEngine;

public class ZRuntimeLabel : MonoBehaviour
{
    public UILabel Label;
    public string ZRuntimeKey;

    void Start()
    {
        UpdateLabel();
    }

    void Update()
    {
        UpdateLabel();
    }

    private void UpdateLabel()
    {
        if (Label == null) return;
        if (string.IsNullOrEmpty(ZRuntimeKey)) return;

        string text = SVZRuntime.GetOrDefault(ZRuntimeKey, string.Empty);
        Label.text = text;
    }
}
