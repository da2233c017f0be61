/*
 * Handler for reporting an invite card, with the pressed button's Transform for placement.
 */
using UnityEngine;

public delegate void AllianceV2ReportInviteHandler(AllianceV2InviteCard sender, Transform buttonTransform);
