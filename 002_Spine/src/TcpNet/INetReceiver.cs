/*
 * Receiver for server connection results: success, a close with an is_client_drive flag, errors,
 * typed network events and messages.
 */
namespace TcpNet
{
	public interface INetReceiver
	{
		void onSvrConnectSuccess();

		void onSvrConnectClose(bool is_client_drive);

		void onSvrConnectError(string error_msg);

		void onSvrNetEvent(uint recv_type, FlashResponseBase prt);

		void ShowMessage(string sAddMessage);
	}
}
