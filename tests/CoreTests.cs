/*
 * Tests the game's core services through the Play helpers: saved progress and settings across a
 * restart, a corrupt settings file, setting and operation flags, language choice and text lookup,
 * music and effects, and the HTTP request helper. Play.Errors returns the errors reported while an
 * action runs, and Play.Until waits until a condition holds. The network tests use LocalServer, a
 * small HTTP server on the loopback address, so no outside service is involved. The proxy test
 * also routes the start-up request to it through the proxy environment variables.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

public class CoreTests
{
    [Fact]
    public void ProgressGoldSoundAndSettingsSurviveARestart()
    {
        Play.Start();
        GameDataManager.Mission = 3;
        GameDataManager.Gold = 7;
        GameDataManager.IsOpenSound = false;
        GameDataManager.SaveSetting("M2Child", "1");

        Play.Restart();

        Assert.Equal(3, GameDataManager.Mission);
        Assert.Equal(7, GameDataManager.Gold);
        Assert.False(GameDataManager.IsOpenSound);
        Assert.True(GameDataManager.GetSetttingData("M2Child", false));
        Assert.True(Play.Window<Window_Start>(WindowName.Window_Start).gameObject.activeSelf);
    }

    [Fact]
    public void ABrokenSettingFileIsReportedAndReplacedByEmptySettings()
    {
        Play.Start();
        GameDataManager.SaveSetting("M2Child", "1");
        // The settings file in the save folder is overwritten with invalid JSON. The restart must
        // report this both in the errors and on the top text, and start over with no settings.
        File.WriteAllText(Path.Combine(Play.SaveFolder, "Setting"), "{broken");

        string errors = Play.Errors(() => Play.Restart());

        Assert.Contains("设置存档损坏", errors);
        Assert.Equal("设置存档损坏！", UIRoot.Instance.m_TopText.text);
        Assert.False(GameDataManager.GetSetttingData("M2Child", false));
    }

    [Fact]
    public void SettingFlagsCountAnyStoredTextAndFallBackToTheDefault()
    {
        Play.Start();
        // Any non-empty stored text reads as true, even "false", and an empty text reads as false.
        // A missing key gives the caller's default for both the bool and the string overloads.
        GameDataManager.SaveSetting("Flag", "false");
        Assert.True(GameDataManager.GetSetttingData("Flag", false));
        GameDataManager.SaveSetting("Flag", "");
        Assert.False(GameDataManager.GetSetttingData("Flag", true));
        Assert.True(GameDataManager.GetSetttingData("Missing", true));
        Assert.Equal("x", GameDataManager.GetSetttingData("Missing", "x"));
    }

    [Fact]
    public void OperationFlagsAreClearedWhenAMissionIsBuiltAnew()
    {
        Play.Start();
        // Operation flags last only for one build of a mission: the bag's Restart rebuilds the
        // mission and M1Car reads false again.
        GameDataManager.SetOperation("M1Car");
        Assert.True(GameDataManager.GetOperation("M1Car"));

        Play.Window<Window_Bag>(WindowName.Window_Bag).Btn_Restart();

        Assert.False(GameDataManager.GetOperation("M1Car"));
    }

    [Fact]
    public void FirstStartTakesTheDeviceLanguageAndTextsComeFromItsColumn()
    {
        // CurrentUICulture is swapped only around Play.Start and restored in finally, so later
        // tests keep the runner's culture. The first start takes its language from this culture.
        CultureInfo old = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
        try { Play.Start(); }
        finally { CultureInfo.CurrentUICulture = old; }

        // French maps to language 5, and texts come from that language's column. Switching to
        // language 1 and refreshing changes the text for id 1.
        Assert.Equal(5, GameDataManager.Language);
        Assert.Equal("Français", Play.Text("10000"));
        GameDataManager.Language = 1;
        LanguageManager.Instance.RefreshTexts();
        Assert.Equal("确定", Play.Text("1"));
    }

    [Fact]
    public void AnUnlistedDeviceLanguageFallsBackToEnglish()
    {
        CultureInfo old = CultureInfo.CurrentUICulture;
        CultureInfo.CurrentUICulture = new CultureInfo("pt-BR");
        try { Play.Start(); }
        finally { CultureInfo.CurrentUICulture = old; }

        // Portuguese is not listed, so language 2 is chosen, whose text for id 1 is OK.
        Assert.Equal(2, GameDataManager.Language);
        Assert.Equal("OK", Play.Text("1"));
    }

    [Fact]
    public void AMissingTextIdGivesAnEmptyTextAndAnError()
    {
        Play.Start();
        string text = null;

        // An unknown id returns an empty string rather than null, and the reported error names the
        // id.
        string errors = Play.Errors(() => text = Play.Text("99999"));

        Assert.Equal("", text);
        Assert.Contains("ID = 99999", errors);
    }

    [Fact]
    public void MusicSwitchesAndEffectsAreSilentWhileSoundIsOff()
    {
        Play.Start();
        AudioSource music = SoundManager.Instance.m_ASBGM;
        // Background music plays from the start. PlayBGM swaps the clip on the same source, and
        // each effect is appended to the effect source's one-shot list.
        Assert.Equal("bgm_normal", music.clip.name);
        Assert.True(music.isPlaying);

        SoundManager.Instance.PlayBGM(SoundName.bgm_Attack);
        SoundManager.Instance.PlayEffect(SoundName.effect_pickup);
        Assert.Equal("bgm_Attack", music.clip.name);
        AudioSource effects = SoundManager.Instance.m_ASEffect;
        Assert.Equal("effect_pickup", effects.m_OneShots.Last().name);

        // With sound off an effect is dropped, so the one-shot count does not change.
        GameDataManager.IsOpenSound = false;
        int played = effects.m_OneShots.Count;
        SoundManager.Instance.PlayEffect("effect_button");
        Assert.Equal(played, effects.m_OneShots.Count);

        // StopSound mutes the effect source, and StartSound brings the music volume back to 1.
        SoundManager.Instance.StopSound();
        Assert.Equal(0, SoundManager.Instance.m_ASEffect.volume);
        SoundManager.Instance.StartSound();
        Assert.Equal(1, music.volume);
    }

    [Fact]
    public void ABase64JsonAnswerReachesTheCallbackAndAFailedRequestOnlyWhenAsked()
    {
        // The server answers every path with the Base64 of this JSON, except paths ending in
        // /missing, which get 404.
        using (LocalServer server = new LocalServer("{\"time\":42,\"showInters\":false,\"moregame\":\"m\"}"))
        {
            Play.Start();
            GameManager.AdInfo answer = null, failed = null;
            bool failedWithoutAsking = false;

            // Three requests are sent: one that succeeds, and two to a 404 path, the first without
            // and the second with the final true flag. Only the flagged failure reaches its
            // callback, with an AdInfo whose time is 0 and showInters true.
            HttpRequestManager.Instance.Request<GameManager.AdInfo>(server.Url + "ad", info => answer = info);
            HttpRequestManager.Instance.Request<GameManager.AdInfo>(server.Url + "missing", info => failedWithoutAsking = true);
            HttpRequestManager.Instance.Request<GameManager.AdInfo>(server.Url + "missing", info => failed = info, true);
            // The answers come back from the server's own thread, so the game is run until both
            // callbacks have fired.
            Play.Until(() => answer != null && failed != null);

            Assert.Equal(42, answer.time);
            Assert.False(answer.showInters);
            Assert.Equal("m", answer.moregame);
            Assert.Equal(0, failed.time);
            Assert.True(failed.showInters);
            Assert.False(failedWithoutAsking);
        }
    }

    [Fact]
    public void TheStartAsksTheAdServerWhereTheProxySettingPointsAndNotesItsAnswer()
    {
        using (LocalServer server = new LocalServer("{\"time\":1}"))
        {
            // ServerBackInfo is reset first, so only this start can set it.
            GameDataManager.ServerBackInfo = false;
            // Both proxy variables point at the local server, so a start-up request that honours
            // the proxy settings reaches it whatever its host. They are cleared in finally so
            // other tests connect directly.
            Environment.SetEnvironmentVariable("HTTP_PROXY", server.Url);
            Environment.SetEnvironmentVariable("HTTPS_PROXY", server.Url);
            try
            {
                Play.Start();
                Play.Until(() => GameDataManager.ServerBackInfo);
            }
            finally
            {
                Environment.SetEnvironmentVariable("HTTP_PROXY", null);
                Environment.SetEnvironmentVariable("HTTPS_PROXY", null);
            }
            Assert.True(GameDataManager.ServerBackInfo);
        }
    }

    /// <summary>
    /// An HTTP server on 127.0.0.1, also for requests sent to it as a proxy: a path ending in
    /// /missing gets 404, anything else the Base64 of a JSON text.
    /// </summary>
    class LocalServer : IDisposable
    {
        /// <summary>
        /// Port 0 lets the system pick a free port, and Url is built from the port actually bound.
        /// </summary>
        readonly System.Net.Sockets.TcpListener m_Listener = new System.Net.Sockets.TcpListener(IPAddress.Loopback, 0);
        public readonly string Url;

        public LocalServer(string json)
        {
            m_Listener.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)m_Listener.LocalEndpoint).Port + "/";
            // Base64 text is ASCII, so its character count is also its byte count for
            // Content-Length. The 10-byte JSON of the proxy test becomes 16 characters.
            string body = Convert.ToBase64String(Encoding.UTF8.GetBytes(json));
            Task.Run(() =>
            {
                // The accept loop runs on a pool thread. Dispose stops the listener,
                // AcceptTcpClient then throws and the loop returns.
                while (true)
                {
                    System.Net.Sockets.TcpClient client;
                    try { client = m_Listener.AcceptTcpClient(); } catch (Exception) { return; }
                    using (client)
                    {
                        StreamReader reader = new StreamReader(client.GetStream());
                        // The second word of the request line is the target: a path, or the full
                        // URL for a proxied request. Both end in /missing when that path was asked
                        // for.
                        bool missing = reader.ReadLine().Split(' ')[1].EndsWith("/missing");
                        // Header lines are skipped up to the blank line; request bodies are not
                        // read.
                        while (!string.IsNullOrEmpty(reader.ReadLine())) { }
                        // Each connection gets one response and is then closed by the using block.
                        string answer = missing ? "404 Not Found\r\nContent-Length: 0\r\n\r\n" : "200 OK\r\nContent-Length: " + body.Length + "\r\n\r\n" + body;
                        client.GetStream().Write(Encoding.ASCII.GetBytes("HTTP/1.1 " + answer));
                    }
                }
            });
        }

        public void Dispose() { m_Listener.Stop(); }
    }
}
