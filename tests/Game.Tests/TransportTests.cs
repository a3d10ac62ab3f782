using Xunit;

public class TransportTests
{
	// How a reply's status is read: 2xx but 290 succeeds; 290 carries the server's error, retryable for
	// codes 40 and 44; 404, 500, 598 (timeout) and 599 (no reply) are retryable; any other status is an error.
	[Theory]
	[InlineData(200, "{}", false, false)]
	[InlineData(290, "{\"code\":44}", true, true)]
	[InlineData(290, "{\"code\":7}", true, false)]
	[InlineData(598, "", true, true)]
	[InlineData(403, "", true, false)]
	public void StatusDecidesSuccessAndRetry(int status, string body, bool error, bool retryable)
	{
		Response response = new Response(status, body);
		Assert.Equal(error, response.HasError());
		Assert.Equal(retryable, response.hasRetryableError);
	}

	// An app error (290) never reaches the caller: its code's caption is shown, and the next request still goes out.
	[Fact]
	public void AppErrorShowsItsCaptionAndFreesTheLine()
	{
		Play.Reset();
		GameServer.Start(Play.Port);
		try
		{
			Play.Boot();
			bool called = false, nextCalled = false;
			ClientResource.Post(ClientResource.GetUri("/players/{0}/agitStatus/get", 999), res => called = true);
			Host.Wait(1f);
			Assert.False(called);
			Assert.Equal(CoreCapDbMgr.GetCap("player_not_found"), Play.Shown<MsgPopUpUiCtrl>()._msgLb.text);

			ClientResource.Post(ClientResource.GetUri("/version/check2"), res => nextCalled = true);
			Host.Wait(1f);
			Assert.True(nextCalled);
		}
		finally
		{
			GameServer.Stop();
		}
	}

	// 404, 500 and 599 are re-sent twice without asking; the third failure shows the network error with its status.
	[Fact]
	public void NotFoundIsResentTwiceThenAsked()
	{
		int sent = 0;
		Play.Reset();
		using (Play.Serve((path, body) => path == "/version/check2" ? (200, Play.VersionReply()) : (404, (++sent).ToString())))
		{
			Play.Boot();
			ClientResource.Post(ClientResource.GetUri("/front/login"), res => { });
			Host.Wait(1f);
		}
		Assert.Equal(3, sent);
		Assert.Equal(CoreCapDbMgr.GetCap("network_error", 404), Play.Shown<MsgPopUpUiCtrl>()._msgLb.text);
	}
}
