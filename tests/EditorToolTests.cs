/*
 * Checks two editor helpers through the files they write and the log they leave.
 * ResourceDatabaseGenerator.Generate fills a template with one entry per resource of a chosen
 * type, and PrintMecanimStates logs the states of one animator layer. The generator tests point
 * Application.dataPath into the test's own temporary folder, so the output is written there and
 * not among the shipped assets.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EditorToolTests : GameHost
{
    [Fact]
    public void GenerateWritesConstantsAndListForAssetsOfTheAskedType()
    {
        // The shipped template path is read before dataPath is redirected on the next line; read
        // afterwards, it would point into the empty temporary folder.
        var shipped = Path.Combine(Application.dataPath, "Scripts/Databases/Generated/AudioDatabaseTemplate.txt");
        Application.dataPath = Path.Combine(Application.persistentDataPath, "Assets");
        var folder = Path.Combine(Application.dataPath, "Scripts/Databases/Generated");
        Directory.CreateDirectory(folder);
        // Generate looks for the template under the redirected dataPath, so a copy is placed
        // there.
        File.Copy(shipped, Path.Combine(folder, "AudioDatabaseTemplate.txt"));

        var click = new TextAsset();
        var nextRoom = new TextAsset();
        var picture = new Texture2D();
        // The upper-case RESOURCES folder and the space in Next Room test how paths and names are
        // derived. For example, Assets/RESOURCES/Sfx/Tools/Next Room.asset must give the path
        // Sfx/Tools/Next Room and the constant Sfx_Tools_Next_Room.
        var paths = new Dictionary<UnityEngine.Object, string>
        {
            { click, "Assets/Resources/Sfx/Click.asset" },
            { nextRoom, "Assets/RESOURCES/Sfx/Tools/Next Room.asset" },
            { picture, "Assets/Resources/Images/Picture.asset" },
        };

        // TextAsset is the asked type and Object the item type. The picture is a Texture2D, so it
        // has to be left out of the output.
        ResourceDatabaseGenerator.Generate<TextAsset, UnityEngine.Object>("AudioDatabase", new List<UnityEngine.Object> { click, nextRoom, picture }, o => paths[o]);

        var generated = File.ReadAllText(Path.Combine(folder, "AudioDatabaseGenerated.cs"));
        Assert.Contains("public static string Sfx_Click = \"Sfx/Click\";", generated);
        Assert.Contains("public static string Sfx_Tools_Next_Room = \"Sfx/Tools/Next Room\";", generated);
        // Each constant must also appear in the generated list, indented by five tabs and ending
        // in a bare newline with no carriage return.
        Assert.Contains("\t\t\t\t\tSfx_Tools_Next_Room,\n", generated);
        Assert.Contains("public class AudioDatabase : ValidatableScriptableObject", generated);
        Assert.DoesNotContain("Picture", generated);
        // The {list} marker must not survive into the output.
        Assert.DoesNotContain("{list}", generated);

        var namespaces = new HashSet<string>();
        // Collects the namespaces of the game's and the engine's assemblies. A type with no
        // namespace adds null, which the set accepts.
        foreach (var type in typeof(ResourceDatabaseGenerator).Assembly.GetTypes().Concat(typeof(GameObject).Assembly.GetTypes()))
        {
            namespaces.Add(type.Namespace);
        }
        foreach (var line in generated.Split('\n').Where(l => l.StartsWith("using ")))
        {
            // Substring(6) drops "using " and TrimEnd drops the semicolon and any carriage return,
            // so "using UnityEngine;\r" is checked as UnityEngine.
            Assert.Contains(line.Substring(6).TrimEnd(';', '\r'), namespaces);
        }
    }

    [Fact]
    public void GenerateWithoutTemplateWritesNoFile()
    {
        // No template is copied into the redirected folder, so Generate finds none for "Missing".
        Application.dataPath = Path.Combine(Application.persistentDataPath, "Assets");
        var folder = Path.Combine(Application.dataPath, "Scripts/Databases/Generated");
        Directory.CreateDirectory(folder);

        ResourceDatabaseGenerator.Generate<TextAsset, TextAsset>("Missing", new List<TextAsset> { new TextAsset() }, o => "Assets/Resources/A.asset");

        Assert.Empty(Directory.GetFiles(folder));
        // GameHost stores each entry as kind, colon, message, so a warning begins with "Warning:".
        Assert.Contains(log, l => l.StartsWith("Warning: Could not generate"));
    }

    [Fact]
    public void PrintMecanimStatesLogsTheStatesOfItsLayerOnStart()
    {
        var printer = new GameObject("Olivia").AddComponent<PrintMecanimStates>();
        printer.runtimeAnimatorController = new RuntimeAnimatorController
        {
            layers = new[]
            {
                new RuntimeAnimatorController.Layer { states = new[] { "Idle" } },
                new RuntimeAnimatorController.Layer { states = new[] { "Tap", "Sad" } },
            },
        };
        // Index 1 selects the second layer, so Tap and Sad are expected and Idle from the first
        // layer is not.
        printer.layer = 1;

        EngineHost.Step(0.1f);

        // Comparing the whole log also checks that nothing else was logged and that the order is
        // kept.
        Assert.Equal(new[] { "Log: Tap", "Log: Sad" }, log);
    }
}
