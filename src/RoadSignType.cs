/// <summary>
/// RoadObjects treats Zapravka in a special way. Keep the order to keep existing values.
/// </summary>
public enum RoadSignType
{
	Komar,
	Muxa,
	Osa,
	Bug,
	TwoWay,
	Repair,
	Zapravka,
	Town
}
