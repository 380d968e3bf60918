/// <summary>
/// Counts calls to Add and runs onCount on every count-th one, then starts again from 0.
/// </summary>
public class AdsCounter
{
    private int count;
    private int current;
    private System.Action onCount;

    public AdsCounter(int count, System.Action onCount)
    {
        this.count = count;
        this.onCount = onCount;
    }

    public void Add()
    {
        current++;
        if (current >= count)
        {
            current = 0;
            onCount();
        }
    }
}
