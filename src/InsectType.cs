/// <summary>
/// Enumerates the insect kinds; each value is its zero-based declared position.
/// </summary>
public enum InsectType
{
	Komar,
	Muxa,
	Osa,
	Bug,
	Bee
}
