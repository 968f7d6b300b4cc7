/// <summary>
/// Enumerates the bonus kinds; each value is its zero-based declared position.
/// </summary>
public enum BonusTypes
{
	Energy,
	Water,
	Insects,
	Health,
	Nitro,
	Shild,
	Oil,
	Stone,
	Star
}
