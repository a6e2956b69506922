/// <summary>
/// A row of the Info table; a query fills the properties by column name.
/// </summary>
public class DB_Dino {
	public int DinoIndex { get; set; }
	public string Name { get; set; }
	public string Age { get; set; }
	public string Feature { get; set; }
	public float Height { get; set; }
	public float Weight { get; set; }
}
