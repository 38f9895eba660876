/// <summary>
/// The values behave as bits: three equals HasSymbol combined with HasMatch.
/// </summary>
internal enum MatchState
{
	HasSymbol = 1,
	HasMatch = 2,
	HasSymbolAndMatch = 3
}
