/*
 * Conversation message exposing its text and a string-keyed metadata dictionary.
 */
using System.Collections.Generic;

public interface IGetConversationMessageData
{
    string GetText();
    Dictionary<string, object> GetMetadata();
}
