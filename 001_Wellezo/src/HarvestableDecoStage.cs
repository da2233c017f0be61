/*
 * Implements a mill stage for harvestable decorations that turns off the speed seed and sets the
 * doober wait to 1. When the proto has a single recipe and the active index points past it, recipe
 * lookups fall back to the first recipe. Completing the stage harvests it. The stage counts as
 * expired once it reaches 25 harvests, except while it is still Done. Loot comes from a single
 * roll on a card deck rather than from the recipe.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SVDataScript))]
public class HarvestableDecoStage : MillStage
{
    private const int NUMTIMESMAXHARVEST = 25;
    public bool hasTimerExpiredAndPlaced;

    public HarvestableDecoStage() : base()
    {
        useSpeedSeed = false;
        DooberWait = 1;
    }

    public override ProtoMillRecipe calcActiveRecipe()
    {
        // For example, index 1 or 2 with a one-recipe list returns recipe 0. In every other case
        // the index is used directly with no range check.
        if (ProtoData.recipeList.Length == 1 && _activeRecipe >= 1)
            return ProtoData.recipeList[0];
        else 
            return ProtoData.recipeList[_activeRecipe];
    }

    public override void Complete()
    {
	    Harvest();
	}

    public override ProtoMillRecipe getActiveRecipe()
    {
        // Substitutes recipe 0 only for index exactly 1, and returns null for any index outside
        // the list.
        if (_activeRecipe == 1 && ProtoData.recipeList.Length == 1)
        {
            return ProtoData.recipeList[0];
        }
        else if (_activeRecipe >= 0 && _activeRecipe < ProtoData.recipeList.Length)
        {
            return ProtoData.recipeList[_activeRecipe];
        }

        return null;
    }

    public override void calculateWaitTimeBoost()
    {
        ProtoMillRecipe recipe = null;

        if (_activeRecipe == 1 && ProtoData.recipeList.Length == 1)
        {
            recipe = ProtoData.recipeList[0];
        }
        else
            recipe = ProtoData.recipeList[_activeRecipe];

        // The recipe number is passed 1-based (_activeRecipe + 1) together with the total number
        // of recipes.
        int boostTime = BoostManager.ApplyBoost(recipe.waitTime, BoostModifierType.GrowTime, recipe.lootItem, IsAutoStartMill(ProtoData), _activeRecipe + 1, ProtoData.recipeList.Length);
        // A negative stored value means no boost yet, otherwise the smaller time wins. For
        // example, stored 300 and new 240 keeps 240, while new 360 keeps 300.
        if (_waitTimeBoost < 0 || boostTime < _waitTimeBoost)
        {
            _waitTimeBoost = boostTime;
        }
        _waitTimeBoostCalculated = true;
    }

    public override void disableSkipHarvestableDeco() 
    {
        fastFinishComponent._disableSkipForHarvestableDeco = true;
    }

    public override void UpdateDooberingState()
    {
        bool doobering = false;
        int dooberOpenDurationSeconds = 1;

        if (CheckDooberExpression())
        {
            // True only within one second of _dooberTime. For example, with _dooberTime 1000, the
            // state is true at second 1000 and false from second 1001 on.
            doobering = _dooberTime > 0 && SVTime.CurrentUnix() < _dooberTime + dooberOpenDurationSeconds;
        }

        // doobering state has changed
        if (doobering ^ _isDoobering)
        {
            _isDoobering = doobering;
            NotifyPropertyChanged(IS_DOOBERING_PROPERTY_NAME);
        }

        if (!doobering)
        {
            _dooberTime = 0;
        }
    }

    public override bool isHarvestableDecoExpired()
    {
        // Below 25 harvests the stage is never expired. At exactly 25 it is not expired while Done
        // but is expired while Active. Every other case returns true, including counts above 25.
        if (numTimesHarvested < NUMTIMESMAXHARVEST)
        {
            return false;
        }

        if (numTimesHarvested == NUMTIMESMAXHARVEST && _currentState == MillStageState.Done)
        {
            return false;
        }

        if(numTimesHarvested == NUMTIMESMAXHARVEST && _currentState == MillStageState.Active)
        {
            return true;
        }

        if (_currentState == MillStageState.Expired)
        {
            return true;
        }
        return true;
    }

    public override void checkExpiryKey() 
    {
        isCoolDown = false;
    }

    public override Dictionary<string, int> calcDoobers(string lootIdDoober, Dictionary<Boost, Dictionary<string, int>> lootBoostAmounts)
    {
        Dictionary<string, int> doobers = new Dictionary<string, int>();
        // Each call draws one card, giving at most one item. A null roll yields an empty
        // dictionary, and neither argument affects the result.
        ProtoRandomCard random = DecksOfCardsManager.Instance.GetNextRoll("event019_harvest_deco", false, false);
        if (random != null)
        {
            doobers[random.item] = random.amount;
        }
        return doobers;

    }
}
