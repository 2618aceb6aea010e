/// <summary>
/// Mutable pair of public integers, id and index, both starting at zero.
/// </summary>
public class ExchangeInfo
{
	public ExchangeInfo()
	{
		this.id = 0;
		this.index = 0;
	}

	public int id;

	public int index;
}
