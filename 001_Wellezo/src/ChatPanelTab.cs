/*
 * Chooses and instantiates the chat tab's content from the alliance state: a locked view, a
 * no-club view or the chat view. Awake builds the first view. Update swaps the locked view for the
 * right one once alliances unlock while the tab is shown. SetStatus decides whether the alert
 * badge listens.
 */
using UnityEngine;
using Legacy.Wellezo.Dravalin;

[RequireComponent(typeof(SVTab))]
public class ChatPanelTab : GameSettingsTab
{
    public GameObject targetPrefabNoClub;
    public GameObject targetPrefabLocked;
    public AllianceChatAlertBadge ChatAlertBadge;
    private bool isLocked = true;

    private void Awake()
    {
        allTabs = transform.parent.GetComponentsInChildren<GameSettingsTab>(true);
        tab = GetComponent<SVTab>();

        // Content is built only when none is assigned and a main prefab exists; if alliances are
        // locked but no locked prefab is set, the final branch uses the main prefab.
        if (target == null && targetPrefab != null)
        {
            if (targetPrefabLocked != null && !AllianceManager.IsUnlocked)
            {
                target = NGUITools.AddChild(targetPrefabParent, targetPrefabLocked);
            }
            else if (AllianceManager.IsUnlocked && AllianceManager.CurrentAlliance == null)
            {
                isLocked = false;
                target = NGUITools.AddChild(targetPrefabParent, targetPrefabNoClub);
            }
            else
            {
                isLocked = false;
                target = NGUITools.AddChild(targetPrefabParent, targetPrefab);
            }
        }
    }

    public void Update()
    {
        if (AllianceManager.IsUnlocked && isLocked && WellezoMiSocial.AnyChannels() && target.activeSelf && tab.IsActive)
        {
            // Cleared first so the swap happens only once; the old children are deactivated before
            // the new view is added.
            isLocked = false;
            NGUITools.SetActiveChildren(targetPrefabParent, false);
            if (AllianceManager.CurrentAlliance != null)
            {
                if (ChatAlertBadge != null) ChatAlertBadge.ListenForChatChanges(false);
                target = NGUITools.AddChild(targetPrefabParent, targetPrefab);
            }
            else
            {
                target = NGUITools.AddChild(targetPrefabParent, targetPrefabNoClub);
            }
        }
    }

    public override void SetStatus(bool status)
    {
        base.SetStatus(status);
        if (ChatAlertBadge != null && AllianceManager.IsUnlocked)
        {
            // The badge listens while the tab is inactive or no channels exist.
            ChatAlertBadge.ListenForChatChanges(!status || !WellezoMiSocial.AnyChannels());
        }
    }
}
