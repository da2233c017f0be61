/*
 * View model for a message-of-the-day panel that starts the cruise ship intro tutorial when
 * confirmed. Awake initializes it with no parent. Closing targets MotdMainDialog when it is set,
 * and this component's own game object otherwise.
 */
using UnityEngine;

public class CruiseShipV2IntroMotdViewModel : ViewModelBase, IMotdData
{  

    public CruiseShipV2IntroMotdViewModel() : base()
    {
    }

    public void Awake()
    {
        Initialize(null);
    }

    override public void Initialize(ViewModelBase parent, params object[] models)
    {
        base.Initialize(parent, models);
    }
    
    private void OnCloseClick()
    {
        ClosePanel();
    }

    public void OnOkayClick()
    {        
        CruiseShipIntroFTUEState.RaiseStartV2Ftue();
        // The start event is raised first so the state can change before this check. The panel
        // stays open only when the manager is now in the intro tutorial state.
        if (!(CruiseShipManager.Instance.GetState() is CruiseShipIntroFTUEState))
        {
            ClosePanel();
        }
    }

    public void ClosePanel()
    {        
        if (MotdMainDialog != null)
        {
            SVUIManager.Instance.CloseDialog(MotdMainDialog.gameObject, false);
        }
        else
        {        
            SVUIManager.Instance.CloseDialog(gameObject, false);
        }
    }

    public ProtoMotd MotdData
    {
        get;
        set;
    }

    public MotdMainDialog MotdMainDialog
    {
        get;
        set;
    }
}
