/*
 * Exposes a string icon taken from the first model passed at initialization, and keeps a reference
 * to the parent card.
 */
using System;
using UnityEngine;

public class CritterDropCell : ViewModelBase
{
    [NonSerialized] public string icon;
    [NonSerialized] public CritterCollectionCard dialog;

    public CritterDropCell()
    {
    }

    public override void Initialize(ViewModelBase parent, params object[] models)
    {
        base.Initialize(parent, models);

        // Stops when no model is given or the first model is a non-string object; a null first
        // model passes, leaving icon null.
        if (models.Length < 1 || !(models[0] is string) && models[0] != null)
            return;

        icon = models[0] as string;
        // Becomes null when the parent is not a CritterCollectionCard.
        dialog = parent as CritterCollectionCard;
    }

    public string Icon
    {
        get { return icon; }
    }
}
