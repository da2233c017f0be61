using UnityEngine;

public class FriendProfileImageViewModel : ViewModelBase
{
    //Model Info
    private Friend _friendModel;
    private AllianceInfo _allianceData;

    public FriendProfileImageViewModel()
        : base() { }

    public override void Initialize( ViewModelBase parent, params object[] models )
    {
        base.Initialize( parent, models );
        
        // The base is initialized before this check, so a wrong model leaves _friendModel null.
        // Every getter except showSpecialPurchaseIcon guards against that.
        if (models.Length != 1 || !(models[0] is Friend))
            return;

        _friendModel = models[0] as Friend;
    }

    public int getLevel
    {
        get
        {
            if (_friendModel != null)
                return _friendModel.Level;
            return 0;
        }
    }

    public Friend getFriend
    {
        get
        {
            return _friendModel;
        }
    }

    public string getAvatarURL
    {
        get
        {
            // On Facebook the 'picture owner' is actually just a friend of the current user.
            // But this friend might currently be the current user. At this point, localize the image.
            if (_friendModel != null && long.Parse(_friendModel.PlayerID) == SVGameManager.PlayerID)
            {
                return (SocialManager.Instance != null) ? SocialManager.Instance.PictureURL : string.Empty;
            }

            return (_friendModel != null) ? _friendModel.Picture : string.Empty;
        }
    }

    public bool isFriend
    {
        get
        {
            if (_friendModel != null)
                return _friendModel.isFriend;
            return false;
        }
    }

    public string getClubIcon
    {
        get
        {
            // A cached banner on the friend model wins. Otherwise a server lookup is started and
            // an empty string is returned for now. The callback stores the data and raises a
            // change so the binding reads the getter again and takes the else branch.
            if (_allianceData == null && _friendModel != null && !string.IsNullOrEmpty(_friendModel.GuildId))
            {
                // If the data is in cache (loaded from opt-in list, etc...) pull it out here before requesting
                // & setting updated data.  This may override cached data if not in permissions scope, like 
                // when people request a sidebar load
                if (!string.IsNullOrEmpty(_friendModel.GuildBanner))
                {
                    return _friendModel.GuildBanner;
                }

                // Each read made while _allianceData is still null starts another lookup, until a
                // non-null info arrives.
                AllianceInfo.GetInfoFromServerCached(_friendModel.GuildId, (AllianceInfo info) =>
                {
                    // Unity's overloaded == treats a destroyed component as null, so a late
                    // callback after the view is gone does nothing.
                    if (this == null) return;
                    if ( info != null )
                    {
                        _allianceData = info;
                        NotifyPropertyChanged("getClubIcon");
                    }
                });
            }
            else if (_allianceData != null)
            {
                return _allianceData.BannerIcon;
            }
            return string.Empty;
        }
    }

    public bool showSpecialPurchaseIcon
    {
        get
        {
            // Unlike the other getters, this one has no null guard on _friendModel.
            return _friendModel.ShowSpecialPurchaseIcon;
        }
    }
}
