/*
 * Holds a lottery draw result as settable properties. The constructor copies them one by one from
 * the protobuf message of the same name, which it names in full.
 */
using Protobuf;

public class LotteryResult
{
	public long WinTime { get; set; }

	public int WinNumber { get; set; }

	public int WinnerCount { get; set; }

	public long WinnerBonus { get; set; }

	public int YourNumber { get; set; }

	public int YourResult { get; set; }

	public LotteryResult(Protobuf.LotteryResult result)
	{
		WinTime = result.WinTime;
		WinNumber = result.WinNumber;
		WinnerCount = result.WinnerCount;
		WinnerBonus = result.WinnerBonus;
		YourNumber = result.YourNumber;
		YourResult = result.YourResult;
	}
}
