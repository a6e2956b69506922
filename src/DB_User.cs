/// <summary>
/// The user's row: IsFirst is 1 until the account is opened.
/// </summary>
public class DB_User {
	public int IsFirst { get; set; }
	public int OpenSlot { get; set; }
}
