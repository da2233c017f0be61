/*
 * Handler for reporting a chat message, given the sender and the button's Transform.
 */
using UnityEngine;

public delegate void AllianceV2ReportChatMessageHandler(object sender, AllianceChatMessage message, Transform buttonTransform);
