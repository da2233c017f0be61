/// <summary>
/// Entity whose polluted state is set from a bool.
/// </summary>
public interface IPollutableEntity 
{
    void SetPolluted(bool polluted);
}
