/// <summary>
/// Eight compass directions, clockwise from North; Tool maps each one to a vector.
/// </summary>
public enum eDirection
{
	North,
	NorthEast,
	East,
	SouthEast,
	South,
	SouthWest,
	West,
	NorthWest
}
