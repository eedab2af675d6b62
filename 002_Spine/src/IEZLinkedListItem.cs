/// <summary>
/// Links live on the item itself, so it can sit in only one such list at a time.
/// </summary>
public interface IEZLinkedListItem<T>
{
	// Gets or sets the previous item in the linked list.
	T prev 
	{
		get;
		set;
	}

	// Gets or sets the next item in the linked list.
	T next 
	{
		get;
		set;
	}
}
