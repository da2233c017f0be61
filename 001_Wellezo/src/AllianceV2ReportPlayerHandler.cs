/*
 * Handler for reporting a player card, with the pressed button's Transform for placement.
 */
using UnityEngine;

public delegate void AllianceV2ReportPlayerHandler(AllianceV2CommonPlayerCard sender, Transform buttonTransform);
