/// <summary>
/// Currency callback that receives an int value and returns an int.
/// </summary>
public delegate int EventsCurrencyCallback(int currencyValue);
