/// <summary>
/// Holds the name and score that Gesture.Recognize returns to GesReg.
/// </summary>
public class Result
{
    public Result(string name, float score)
    {
        Name = name;
        Score = score;
    }

    public string Name { get; set; }
    public float Score { get; set; }
}
