/*
 * Routes storage toast setup and tween updates to the barn or silo toaster by storage type,
 * showing only the toaster of that type.
 */
using System.Collections.Generic;
using UnityEngine;

[RequireComponent(typeof(SVToaster))]
public class CombinedStorageToaster : MonoBehaviour
{
    public StorageToaster BarnToaster;
    public StorageToaster SiloToaster;

    private Dictionary<FarmStorageType, StorageToaster> _toasters = new Dictionary<FarmStorageType, StorageToaster>();
    
    private void Awake()
    {
        // Filled in Awake, so Setup and UpdateTweenValue must run after it; any type other than
        // Barn or Silo has no entry, and the indexer throws KeyNotFoundException.
        _toasters[FarmStorageType.Barn] = BarnToaster;
        _toasters[FarmStorageType.Silo] = SiloToaster;
    }

    public void Setup(FarmStorageType type, int start, int end)
    {
        _toasters[FarmStorageType.Barn].gameObject.SetActive(type == FarmStorageType.Barn);
        _toasters[FarmStorageType.Silo].gameObject.SetActive(type == FarmStorageType.Silo);

        _toasters[type].Setup(start, end);
    }

    public void UpdateTweenValue(FarmStorageType type, int start, int end)
    {
        _toasters[type].UpdateTweenValue(start, end);
    }
}
