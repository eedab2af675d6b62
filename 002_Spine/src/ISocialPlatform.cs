/*
 * Contract for a social platform layer: initialize it and check readiness, log in and out, get an
 * access token, post images and messages, open feed dialogs, send invites and request permissions.
 */
using System.Collections.Generic;

public interface ISocialPlatform
{
	void Init();

	bool IsInitDone();

	void LogIn(int reason);

	void LogOut();

	void LogInWithPublishPermissions();

	string GetAccessToken();

	void PostImage(string image_path, string post_message);

	void PostMessage(string post_message);

	void PostMessage(string post_message, string link, string link_name, string link_picture, string caption);

	void CreateFeedDialog(Dictionary<string, string> parameters);

	void CreateFeedNoDialog(Dictionary<string, string> parameters);

	void SendInvite(List<string> id, string caption);

	void RequestMePermissions();
}
