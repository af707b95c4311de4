/*
 * Collects the asset paths of the attributes that are of type T and turns each into a path
 * relative to its resources folder, without the .asset extension. It then writes them into a C#
 * file built from a text template. Generate gathers the paths into a set. GenerateFromTemplate
 * reads the template named after the database and fills its {constants} and {list} placeholders.
 * The result is written next to the template, and failures to read or write are logged as warnings
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Generate C# files from templates to access attributes with at a database.
/// <remarks>Not at runtime, only helps build Unity projects.</remarks>
/// </summary>
public class ResourceDatabaseGenerator
{
    public static void Generate<T, T2>(string databaseName, List<T2> attributes, Func<UnityEngine.Object, string> getAssetPath)
        where T : UnityEngine.Object
        where T2 : UnityEngine.Object
    {
        // Being a set, it keeps each resource path once even when several attributes point at the
        // same asset.
        HashSet<string> paths = new HashSet<string>();

        foreach (T2 attribute in attributes)
        {
            if (attribute is T)
            {
                string path = getAssetPath(attribute);
                if (!paths.Contains(path))
                {
                    paths.Add(AssetPathToResourcePath(path));
                }
            }
        }

        string templatePath = Application.dataPath + "/Scripts/Databases/Generated/" + databaseName + "Template.txt";
        string generatedPath = Application.dataPath + "/Scripts/Databases/Generated/" + databaseName + "Generated.cs";

        string generated = GenerateFromTemplate(paths, templatePath);
        // An empty result means the template could not be read or was empty, so nothing is written
        // and any existing generated file stays as it is.
        if (!string.IsNullOrEmpty(generated))
        {
            try
            {
                File.WriteAllText(generatedPath, generated);
            }
            catch (Exception e)
            {
                Debug.LogWarning("Could not write to " + generatedPath + " " + e.Message);
            }
        }
    }

    private static string GenerateFromTemplate(HashSet<string> paths, string templatePath)
    {
        string generated = string.Empty;

        try
        {
            generated = File.ReadAllText(templatePath);
        }
        catch (Exception e)
        {
            Debug.LogWarning("Could not generate " + e.Message);
        }

        if (!string.IsNullOrEmpty(generated))
        {
            string constantsCode = string.Empty;
            string listCode = string.Empty;

            foreach (string path in paths)
            {
                if (string.IsNullOrEmpty(path)) continue;

                // Example: the path "Items/Big Sword" becomes the field Items_Big_Sword, which is
                // declared as a static string holding the path and then listed by name.
                string fieldName = ResourcePathToMemberName(path);

                constantsCode += string.Format("\tpublic static string {0} = \"{1}\";\n", fieldName, path);
                listCode += string.Format("\t\t\t\t\t{0},\n", fieldName);
            }

            generated = generated.Replace("{constants}", constantsCode);
            generated = generated.Replace("{list}", listCode);
        }

        return generated;
    }

    private static string ResourcePathToMemberName(string path)
    {
        return path.Replace("/", "_").Replace(" ", "_");
    }
    
    private static string AssetPathToResourcePath(string path)
    {
        // The search ignores case, so "Assets/Resources/Items/Sword.asset" matches, and skipping
        // the 10 characters of "resources/" leaves "Items/Sword" once the extension is removed. A
        // path without a resources folder keeps its full form.
        int index = path.IndexOf("resources/", StringComparison.InvariantCultureIgnoreCase);

        if (index >= 0)
            path = path.Substring(index + 10);

        return path.Replace(".asset", string.Empty);
    }
}
