/// <summary>
/// A hero that adds nothing to CharBase; its Awake stores it in _chr1.
/// </summary>
public class Char1 : CharBase
{
    public static Char1 _chr1;

    void Awake()
    {
        _chr1 = this;
    }
}
