/// <summary>
/// Declares delegate types for item and event ids, sets of item ids, orderboard events, orders at
/// an index, buy-throughs with amount and currency, proto expression functions, and level-ups.
/// </summary>
public delegate void ItemIdEventHandler(string id, string eventId);
public delegate void ItemIdsHandler(System.Collections.Generic.HashSet<string> itemIds);
public delegate void OrderboardEvent(string orderboardId);
public delegate void OrderboardOrderEvent(string orderboardId, Order order, int index); // added for OrderboardViewModel
public delegate void OrderboardBuythroughEvent(string orderboardId, int amount, string currency, string boughtString);
/// <summary>
/// Returns object, so an expression function can produce a value of any type from the context and
/// its args.
/// </summary>
public delegate object ProtoExpressionFunction(ProtoExpressionEvalContext evalContext, object[] args);
public delegate void LevelUpHandler(SVLevelManager levelManager, ProtoLevel protoLevel);
