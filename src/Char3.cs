/// <summary>
/// A hero that adds nothing to CharBase; its Awake stores it in _chr3.
/// </summary>
public class Char3 : CharBase
{
    public static Char3 _chr3;

    void Awake()
    {
        _chr3 = this;
    }
}
