/*
 * Wraps a cruise-ship theme prototype, keeping its id, and loads the ship visual GameObject
 * through the asset manager by path, returning null when no path is set.
 */
using UnityEngine;
using System.Collections.Generic;
using Wellezo.Core.Util;

public class CruiseShipThemeModel
{
    public string ThemeId {get; private set;}
    public string ShipVisualPath {get; private set;}

    public Dictionary<string, ProtoCruiseShipVisitor> VisitorsData { get; private set; }

    int _visualIndex;
    
	public CruiseShipThemeModel (ProtoCruiseShipTheme protoTheme)
	{
		ThemeId = protoTheme.id;
    }

    public GameObject GetShipVisualObject()
    {
        if(ShipVisualPath == null)
        {
            return null;
        }

        return SVAssetManager.Load<GameObject>(ShipVisualPath);
    }
}
