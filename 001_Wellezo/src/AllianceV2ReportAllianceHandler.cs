/*
 * Handler for reporting an alliance, given the sender and the pressed button's Transform.
 */
using UnityEngine;

public delegate void AllianceV2ReportAllianceHandler(object sender, AllianceInfo alliance, Transform buttonTransform);
