// The check scripts, each run on its Start as Unity would: password hashing, the XML round trip and the
// user file under Application.dataPath, the encodings and Base64 helpers, messages down and up the
// hierarchy, and the scripts that log what they read (property, language) or send (Android log).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using UnityEngine;
using Xunit;

public class CheckScriptTests : GameTest
{
    [Fact]
    public void TheCheckScriptsRunOnTheirStartAndLogWhatTheyDo()
    {
        // A fresh directory under the temp path is made for each run and handed to the engine
        // through UNITY_DATA_PATH. The files the scripts write (HT.data, user.xml) land where the
        // asserts read them, and the finally block can delete them all.
        string data = Path.Combine(Path.GetTempPath(), "game-tests-data-" + Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("UNITY_DATA_PATH", data);
        try
        {
            // The UI culture is set to French before any script starts, so LanguageEnv logs
            // "lang:French". The base class puts the culture back to invariant for the next test.
            CultureInfo.CurrentUICulture = new CultureInfo("fr-FR");
            Stage.Stand<EncryptPasswd>("Passwd");
            Stage.Stand<EncryptPasswd>("Passwd2");
            Stage.Stand<SerializeToFileTest>("Serialize");
            Stage.Stand<XMLUtils>("Xml");
            Stage.Stand<TreeTest>("Tree");
            // The setup callback sets intProp before Start runs, which is why the log holds
            // "intProp7".
            Stage.Stand<TestProperties>("Props", p => p.intProp = 7);
            Stage.Stand<LanguageEnv>("Lang");
            Stage.Stand<AndroidSDKCall>("Android");
            // Builds Top, then Mid under it, then Child under Mid. The messages Mid sends down and
            // up reach Child and Top exactly once each.
            TestBroadcastReceiver top = Stage.Stand<TestBroadcastReceiver>("Top");
            GameObject mid = Stage.Make<TestBroadcastMsg>("Mid", top.transform).gameObject;
            mid.AddComponent<TestSendMessageUpwards>();
            Stage.Make<TestBroadcastReceiver>("Child", mid.transform);
            // A single step runs every Start, so all the logs read below come from this one frame.
            EngineHost.Step();
            string[] logs = EngineHost.Logs.ToArray();

            // Substring(14) drops the 14-character "Hashed passwd:" prefix. The two runs must log
            // different hashes, yet each must decode to 64 bytes.
            string[] hashes = logs.Where(l => l.StartsWith("Hashed passwd:")).Select(l => l.Substring(14)).ToArray();
            Assert.Equal(2, hashes.Length);
            Assert.NotEqual(hashes[0], hashes[1]);
            Assert.Equal(64, Convert.FromBase64String(hashes[0]).Length);
            Assert.Equal(2, logs.Count(l => l == "hashed passwd works correctly!"));

            Assert.Equal(new[] { "zero", "one", "two" }, XDocument.Load(Path.Combine(data, "HT.data")).Root.Elements().Select(e => e.Value));
            Assert.Equal(2, logs.Count(l => l == "two"));

            string user = Path.Combine(data, "user.xml");
            Assert.Equal("Admin", XDocument.Load(user).Root.Element("User").Attribute("user_name").Value);
            // Overwriting user.xml and standing a second XMLUtils checks that an existing file is
            // left alone. Its text stays "<Root />", and the success line appears only once across
            // both runs.
            File.WriteAllText(user, "<Root />");
            Stage.Stand<XMLUtils>("Xml2");
            EngineHost.Step();
            Assert.Equal("<Root />", File.ReadAllText(user));
            Assert.Equal(1, EngineHost.Logs.Count(l => l == "xml created successfully"));

            string tree = logs.Single(l => l.StartsWith("ascii:"));
            // Splits the tree line into its ascii and unicode parts. Each part must be 15
            // characters long, and the line holds no "0x".
            string[] parts = tree.Substring(6).Split(new[] { "  unicode:" }, StringSplitOptions.None);
            Assert.True(parts.Length == 2 && parts[0].Length == 15 && parts[1].Length == 15 && !tree.Contains("0x"));
            // The sample covers 0, 1, both sides of 127/128 and 255, so the Base64 helpers are
            // checked at both ends of a byte.
            byte[] bytes = { 0, 1, 127, 128, 255 };
            string file = Path.Combine(data, "bytes.bin");
            File.WriteAllBytes(file, bytes);
            string encoded = TreeTest.Base64EncodeBytes(bytes);
            // Encoding the file must give the same text as encoding its bytes directly, and
            // decoding that text must give the bytes back.
            Assert.Equal(encoded, TreeTest.EncodeBitmapToString(file));
            Assert.Equal(bytes, TreeTest.Base64DecodeString(encoded));

            Assert.Contains("intProp7", logs);
            Assert.Contains("lang:French", logs);
            Assert.Contains("AndroidJavaObject: CallStatic android.util.Log.e(UnityAndroidTest, ErrorTest)", logs);
            // Sorting makes the check independent of which receiver logs first.
            Assert.Equal(new[] { "Message on Child received parama 10hello world", "Message on Top received parama 10hello world" },
                logs.Where(l => l.StartsWith("Message on")).OrderBy(l => l));
            Assert.DoesNotContain(EngineHost.Logs, l => l.StartsWith("Error"));
            Assert.Empty(Exceptions);
        }
        finally
        {
            // The variable is cleared and the directory deleted in finally, so even a failed
            // assert leaves nothing for later tests.
            Environment.SetEnvironmentVariable("UNITY_DATA_PATH", null);
            if (Directory.Exists(data)) Directory.Delete(data, true);
        }
    }
}
