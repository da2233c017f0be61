/*
 * Shows whether one social-gift milestone of the active themed content is reached. Initialize
 * takes the milestone position from the second model and stores that milestone's required gift
 * count. isComplete compares the player's count of the theme's gift currency against it. Between
 * Start and Destroy, changes to that item raise a notification for isComplete.
 */
using UnityEngine;
using System;

public class ThemedContentPhases_Social_Milestone_ViewModel : ViewModelBase
{
   #region Properties ==============
   public ThemedContentPhases_Social_Milestone_ViewModel() { }

   private ProtoThemedContent _theme = null;
   private int index;

   private int pointsRequired = 0;

   #endregion


   public override void Initialize(ViewModelBase parent, params object[] models)
   {
      base.Initialize(parent, models);
      if (models.Length < 2) return;

      // models[1] must hold a boxed int, or this cast throws.
      index = (int)models[1];
      var themeId = ThemedContentManager.GetActiveThemeId();
      if (string.IsNullOrEmpty(themeId)) return;

      _theme = SVProtoDatabase.GetDataByTypeAndId<ProtoThemedContent>(themeId);
      if (_theme == null) return;

      // Get the points needed to unlock this loot
      var count = 0;
      // If index is past the last entry, pointsRequired stays 0, so isComplete is true at any
      // count.
      foreach (var sgl in _theme.socialGiftLoots)
      {
         if (count == index)
         {
            pointsRequired = sgl.socialGiftsNeeded;
            break;
         }
         count++;
      }
   }

   public void Start()
   {
      // Destroy must detach this handler from the static event.
      SVEngineNotifications.ResourceChanged += OnResourceChanged;
   }

   public void Destroy()
   {
      SVEngineNotifications.ResourceChanged -= OnResourceChanged;
   }

   private void OnResourceChanged(string inventoryName, string itemName, int amount, int delta, bool updateHud = true)
   {
      if (_theme != null && itemName.Equals(_theme.socialGiftItemId))
      {
         NotifyPropertyChanged("isComplete");
      }
   }

   #region Binding functions

   public bool isComplete
   {
      get
      {
         var PoewrUsers = InventoryHelper.Currency.GetCount(_theme.socialGiftItemId);
         return PoewrUsers >= pointsRequired;
      }
   }

   #endregion
}
