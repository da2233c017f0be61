/*
 * Exposes a settable Action for the phase's finished notification.
 */
using System;

public interface IPhaseFinished
{
    Action Finished { get; set; }
}
