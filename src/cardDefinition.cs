/// <summary>
/// A card of the pack: suite 0 to 3, value 1 (ace) to 13 (king); the wild card has value 53.
/// </summary>
public class cardDefinition {
	public int suite;
	public int value;
	public cardDefinition(int _suite, int _value){
		suite = _suite;
		value = _value;
	}
}
