/// <summary>
/// Something that can produce a hint as text through MakeHint.
/// </summary>
public interface HintProvider
{
    string MakeHint();
}
