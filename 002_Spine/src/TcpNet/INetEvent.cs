/*
 * Callbacks for a connection's lifecycle: connected, post-connect, first packet, close, error and
 * each received response.
 */
namespace TcpNet
{
	public interface INetEvent
	{
		void onConnected();

		void PostConnect();

		void onFirstPacket();

		void onClose();

		void onError(string error_msg);

		void onData(FlashResponseBase r);
	}
}
