// Does Unity's part for the scripts in src/: builds what the scene would hold, runs the frames and
// calls each script once. Arguments: the server's host and port, then the music's URL.
using System;
using System.Threading;
using JsonFx.Json;
using UnityEngine;

GameObject musicObject = new GameObject("Music");
AudioSource musicSource = musicObject.AddComponent<AudioSource>();
MusicControl music = musicObject.AddComponent<MusicControl>();
GameObject soundObject = new GameObject("Sound");
AudioSource soundSource = soundObject.AddComponent<AudioSource>();
SoundControls soundControls = soundObject.AddComponent<SoundControls>();
AudioSource sfx = new GameObject("SFX").AddComponent<AudioSource>();
// Each clip's length is samples divided by frequency: 4410/44100 gives 0.1 s for Chip, and
// 8820/44100 gives 0.2 s for Deal.
AudioClip[] clips = { AudioClip.Create("Chip", 4410, 1, 44100, false), AudioClip.Create("Deal", 8820, 1, 44100, false) };
soundSource.clip = clips[1];
OAudio.Init(sfx, musicSource, clips);

// args[0] and args[1] give the host and port. Connect opens the TCP connection at once, so the
// server must already be listening or it throws.
ServerInfo server = new ServerInfo { Name = "local", Domain = args[0], Port = int.Parse(args[1]) };
SmartFoxWrapper.Connect(server);

OAudio.PlaySound(0);
Console.WriteLine("Sound effect " + sfx.clip.name + " playing: " + sfx.isPlaying);

OAudio chips = OAudio.PlaySound(new Vector3(0, 1, 0), "Chips", 1, false);
Console.WriteLine("Standalone sound listed: " + OAudio.AllAudio.Contains(chips));
OAudio.AllAudio.MuteAll();
Console.WriteLine("All sounds muted: " + chips.GetComponent<AudioSource>().mute);
// RunFramesUntil returns its frame count, so this line prints how many 0.05 s frames passed before
// the sound left the list.
Console.WriteLine("Standalone sound removed itself after " + RunFramesUntil(() => !OAudio.AllAudio.Contains(chips)) + " frames");

music.LoadedCallback = lSuccess => Console.WriteLine("Music loaded: " + lSuccess);
music.PlayMusic(args[2]);
// The sleeps between frames give the background read of args[2] real time to finish before Play.
RunFramesUntil(music.Ready);
music.Play();
Frames.Run(0.05f);
Console.WriteLine("Music playing: " + musicSource.isPlaying);
music.FadeOut(0.5f, () => Console.WriteLine("Music faded out"));
RunFramesUntil(() => !musicSource.isPlaying);

soundControls.Play();
Console.WriteLine("SoundControls playing: " + soundSource.isPlaying);
soundControls.Stop();
Console.WriteLine("SoundControls stopped: " + !soundSource.isPlaying);

PipeLine.SendServer(PipeLine.QueueMessage(PipeLine.Tokens.RequestTableDetails));
// SendServer carries room -1, meaning no room; SendTable's second argument, 1 here, becomes the
// room id.
PipeLine.SendTable(PipeLine.QueueMessage(PipeLine.Tokens.Fold), 1);
Console.WriteLine("Sent RequestTableDetails to the server and Fold to table 1");

Console.WriteLine("ServerInfo packed: " + JsonWriter.Serialize(JsonPacker.convertToJson(server)));
Table table = new Table { AntePercent = 10, AnteStart = 20, BigBlind = 200 };
// 10% of 200 is 20, which is not below AnteStart, so this prints 20.
Console.WriteLine("Ante at big blind 200: " + table.Ante);
Color plum = TextColour.Colour(TextColour.Colours.Plum);
Console.WriteLine("Plum: " + plum.r + ", " + plum.g + ", " + plum.b);

// Runs frames, as Unity's player loop would, until done or for at most ten seconds.
static int RunFramesUntil(Func<bool> done)
{
    int frames = 0;
    for (; frames < 1000 && !done(); frames++)
    {
        Thread.Sleep(10);
        // Each frame sleeps 10 ms of real time while game time moves 0.05 s. At the cap the method
        // returns 1000, even though done never held.
        Frames.Run(0.05f);
    }
    return frames;
}
