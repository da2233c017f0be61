// The kinds of value a boost modifier changes: the game names them BoostModifierType, and the
// boost data names them ProtoBoostModifier.Type; they are the same enum.
global using BoostModifierType = ProtoBoostModifier.Type;
