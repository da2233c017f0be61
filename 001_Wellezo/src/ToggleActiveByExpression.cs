/*
 * Shows or hides its own GameObject from a game-settings expression. It re-evaluates on start, on
 * every 3-second tick, on each quest event and on each trading sale, and OnDestroy removes the
 * subscriptions made in Start.
 */
using System;
using UnityEngine;

public class ToggleActiveByExpression : MonoBehaviour {

    public string GameSettingsExpressionName;
    public bool NegateExpression;

    private ProtoExpression _expression;

    private void Start() {
        SVGameNotifications.PeriodicUpdate3Sec += CheckExpression;
        SVEngineNotifications.QuestEvent += OnQuestEvent;
        SVGameNotifications.TradingSellItem += HandleTradingSellItem;
        _expression = SVProtoDatabase.GetSetting(GameSettingsExpressionName).expressionValue;
        CheckExpression();
    }

    private void HandleTradingSellItem(string itemId, int amount, bool allianceOnly) {
        CheckExpression();
    }

    private void OnDestroy() {
        SVGameNotifications.PeriodicUpdate3Sec -= CheckExpression;
        SVEngineNotifications.QuestEvent -= OnQuestEvent;
        SVGameNotifications.TradingSellItem -= HandleTradingSellItem;
    }

    private void OnQuestEvent(String questId, SVQuestEventType eventType) {
        CheckExpression();
    }

    public void CheckExpression() {
        // Reloaded on every check, so a changed setting takes effect without a restart; a missing
        // expression hides the object.
        _expression = SVProtoDatabase.GetSetting(GameSettingsExpressionName).expressionValue;
        if (_expression != null) {
            var active = _expression.EvaluateOrDefault(false);
            // Example: a false result with NegateExpression set shows the object.
            active = NegateExpression ? !active : active;
            gameObject.SetActive(active);
        } else {
            gameObject.SetActive(false);
        }
    }
}
