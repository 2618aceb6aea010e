/// <summary>
/// Item id and count pair, as DigTaskEntity fills it from task items.
/// </summary>
public class RewardInfo
{
	public int id;

	public int count;
}
