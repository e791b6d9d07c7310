/*
 * Collects the resource keys that src/ reads, then checks for English and German that each has
 * non-empty text containing every bracketed placeholder its caller replaces.
 */
using _3DPrintCost.Language;
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace _3DPrintCost.Tests
{
	public class LanguageTests
	{
		/// <summary>
		/// Each key that the XAML or a GetString call of src/ reads, with the placeholders that the
		/// caller replaces in its text.
		/// </summary>
		private static ILookup<string, string> KeysTheCodeReads()
		{
			var src = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
			// Climbs up from the test output folder until some ancestor holds a src folder.
			while (!Directory.Exists(Path.Combine(src.FullName, "src")))
				src = src.Parent;
			// The pattern *.xaml* matches both .xaml markup and .xaml.cs code-behind, which are
			// then scanned as one text.
			var code = string.Join("\n", Directory.GetFiles(Path.Combine(src.FullName, "src"), "*.xaml*", SearchOption.AllDirectories).Select(File.ReadAllText));
			var xamlKeys = Regex.Matches(code, @"lang:language\.(\w+)").Cast<Match>().Select(m => Tuple.Create(m.Groups[1].Value, (string)null));
			// Group 2 runs from the key to the next GetString( or semicolon, so
			// GetString("msg").Replace("[count]", n); gives key msg the placeholder [count].
			var calls = Regex.Matches(code, @"GetString\(""(\w+)""((?:(?!GetString\(|;).)*)", RegexOptions.Singleline).Cast<Match>();
			var codeKeys = calls.SelectMany(m => new[] { Tuple.Create(m.Groups[1].Value, (string)null) }
				.Concat(Regex.Matches(m.Groups[2].Value, @"\.Replace\(""(\[\w+\])""").Cast<Match>().Select(r => Tuple.Create(m.Groups[1].Value, r.Groups[1].Value))));
			return xamlKeys.Concat(codeKeys).ToLookup(key => key.Item1, key => key.Item2);
		}

		[Theory]
		[InlineData("en-US", "Save")]
		[InlineData("de-DE", "Speichern")]
		public void EveryKeyTheCodeReadsHasTextWithItsPlaceholders(string cultureName, string save)
		{
			var culture = new CultureInfo(cultureName);
			var own = language.ResourceManager.GetResourceSet(culture, true, true);
			var keys = KeysTheCodeReads();

			// Fails if the scan finds almost nothing, which would let the loop below pass without
			// checking anything.
			Assert.True(keys.Count > 50);
			Assert.Equal(save, language.ResourceManager.GetString("button_save", culture));
			foreach (var key in keys)
			{
				var text = own.GetString(key.Key);
				Assert.False(string.IsNullOrEmpty(text), key.Key);
				Assert.Equal(text, language.ResourceManager.GetString(key.Key, culture));
				foreach (var placeholder in key.Where(p => p != null))
					Assert.Contains(placeholder, text);
				// Callers fill bracketed names, so a {0} left in the text would never be filled.
				Assert.DoesNotContain("{0}", text);
			}
		}
	}
}
