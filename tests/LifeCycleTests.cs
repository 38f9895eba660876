/*
 * Drives the booted game through device life-cycle events and checks their effects through the
 * service log, the time scale, handler counts and written files. Each test boots its own save
 * through Harness. The static handlers and state are shared, so the assembly runs these tests one
 * at a time.
 */
using System.IO;
using System.Linq;
using Core.Events;
using Core.Utils;
using UnityEngine;
using Xunit;

public class LifeCycleTests
{
    [Fact]
    public void PauseFlushesAndResumeCountsTheSession()
    {
        Harness.Boot();
        Engine.Pause(true);
        Assert.True(Harness.Logged("UA: time spent count ended"));
        Assert.True(Harness.Logged("Analytics: session flushed"));
        Assert.True(Harness.Logged("Server: queue flushed"));

        // Clearing the log here keeps the resume checks from passing on lines the pause already
        // wrote.
        ServiceLog.Calls.Clear();
        Engine.Pause(false);
        Assert.True(Harness.Logged("UA: session counted"));
        Assert.True(Harness.Logged("UA: time spent count begun"));
        Assert.True(Harness.Logged("Facebook: app activated"));
        Assert.True(Harness.Logged("Ads: screen locked"));
        Assert.True(Harness.Logged("Ads: consent"));

        // The handler is removed before the assertion so it cannot count presses in later tests.
        // Two steps after one key press make a press dispatched on both frames show up as 2.
        int backPresses = 0;
        GeneralEvents.GameEvent count = () => backPresses++;
        GeneralEvents.SystemBackPressed += count;
        Engine.PressKey(KeyCode.Escape);
        Engine.Step();
        Engine.Step();
        GeneralEvents.SystemBackPressed -= count;
        Assert.Equal(1, backPresses);
    }

    [Fact]
    public void TheFacebookScreenFreezesTheGameWhileItCoversIt()
    {
        Harness.Boot();
        Facebook.Unity.FB.SetGameShown(false);
        Assert.Equal(0f, Time.timeScale);

        Facebook.Unity.FB.SetGameShown(true);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void MemoryWarningsArePassedOnOnlyOnceReady()
    {
        // Quitting without booting leaves the loudspeaker not yet ready, so the first warning must
        // not reach the handler: the count goes 0, then 1.
        Engine.Quit();
        int warnings = 0;
        AppDelegateLoudspeaker.MessageDelegate count = () => warnings++;
        AppDelegateLoudspeaker.ReceivedMemoryWarning += count;
        AppDelegateLoudspeaker.Instance.Touch();
        Engine.LowMemory();
        Assert.Equal(0, warnings);

        AppDelegateLoudspeaker.Instance.SetReadyForMessages();
        Engine.LowMemory();
        AppDelegateLoudspeaker.ReceivedMemoryWarning -= count;
        Assert.Equal(1, warnings);

        Harness.Boot();
        Engine.LowMemory();
        Assert.True(Harness.Logged("WebImage: cache cleared"));
    }

    [Fact]
    public void SharingAnImageWritesItAndHandsItToTheJavaSide()
    {
        Harness.Boot();
        AndroidJavaObject.calls.Clear();
        AndroidNativeShare.PostImage("http://share.example/game", new byte[] { 1, 2, 3 });

        string call = AndroidJavaObject.calls.Single();
        // The path is whatever follows the last ", " in the logged call, with the closing
        // parenthesis trimmed, so it must be the call's final argument.
        string path = call.Substring(call.LastIndexOf(", ") + 2).TrimEnd(')');
        Assert.StartsWith("com.kwaleeplugins.nativeshare.Sharing.PostImage(NativeDelegate", call);
        Assert.StartsWith(Application.persistentDataPath, path);
        Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(path));
    }
}
