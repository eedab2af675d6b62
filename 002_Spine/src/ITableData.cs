/// <summary>
/// Contract for a table entry: name, sort order, icon, size, top type, lock and close flags, and a
/// call to go to the table.
/// </summary>
public interface ITableData
{
	string TableName { get; }

	int SortId { get; set; }

	bool IsBig { get; set; }

	string IconTexName { get; }

	DefSlot.TableTopType TopType { get; set; }

	bool IsLock { get; set; }

	bool IsClose { get; set; }

	void GotoTable();
}
