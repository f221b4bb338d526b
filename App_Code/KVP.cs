/// <summary>
/// Pairs a string key with an untyped value in two public fields.
/// </summary>
internal class KVP
{
    public string key;
    public object value;
}
