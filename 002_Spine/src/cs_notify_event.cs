/// <summary>
/// CommonSubject codes of the coin bank's store requests.
/// </summary>
public enum cs_notify_event
{
	ON_NET_SERVICE_ERROR = 4495,
	ON_NET_AUTH_ERROR,
	ON_NET_BROKEN,
	ON_NET_AUTH_SUCCESS,
	ON_NET_COMPLETE,
}
