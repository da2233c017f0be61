/// <summary>
/// Resolves the message's card proto ids into in-app purchase records once started, and exposes
/// them along with a flag derived from the remaining time.
/// </summary>
public class PurchaseMOTDViewModel : GenericMOTDViewModel {

  private ProtoInAppPurchase[] _iapDataArray;

  public PurchaseMOTDViewModel() {
  }

  public override void Start() {
    Initialize( null, null );

    if ( MotdData != null ) {
      string[] ids = MotdData.getCardDataProtoIds();
      int length = ids.Length;
      // Slots follow the order of the ids, one per id, each holding whatever the database lookup
      // returns.
      _iapDataArray = new ProtoInAppPurchase[length];
      for ( int iCount = 0; iCount < length; iCount++ ) {
        _iapDataArray[iCount] = SVProtoDatabase.GetDataByTypeAndId<ProtoInAppPurchase>( ids[iCount] );
      }
    }
  }

  public ProtoInAppPurchase[] getIapData {
    get {
      if ( _iapDataArray == null ) {
        return null;
      }
      return _iapDataArray;
    }
  }

  public bool showTimer {
    get {
      // The cast truncates, so 0.7 seconds left becomes 0 and the property returns true.
      int timeLeft = (int)getTimeLeft;
      if ( timeLeft > 0 ) {
        return false;
      }

      return true;
    }
  }
}
