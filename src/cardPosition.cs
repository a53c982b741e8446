/// <summary>
/// Where a table card lies: its spot, its sorting order and its rotation.
/// </summary>
public class cardPosition {
	public float x;
	public float y;
	public float z;
	public int order;
	public float rotation;
	public cardPosition(float _x, float _y, float _z, int _order, float _rotation){
		x = _x;
		y = _y;
		z = _z;
		order = _order;
		rotation = _rotation;
	}
}
