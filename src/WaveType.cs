/// <summary>
/// Kind of enemy in a wave.
/// </summary>
public enum WaveType
{
    Block,
    Ball
}
