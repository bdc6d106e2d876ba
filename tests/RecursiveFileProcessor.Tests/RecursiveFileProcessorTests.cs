/*
 * Tests the word counter end to end by calling RecursiveFileProcessor.Main with a source path and
 * an output file. Each run's console text is captured, and the output file's lines are checked as
 * "WORD count". Each test gets its own temporary folder, which Dispose deletes. CheckWordRules
 * calls checkWord directly and checks what it accepts and how it rewrites the word it is given.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Xunit;

public class RecursiveFileProcessorTests : IDisposable
{
  /// <summary>
  /// xUnit builds a new instance for each test, so no two tests share this folder.
  /// </summary>
  private readonly string dir = Directory.CreateTempSubdirectory().FullName;

  public void Dispose()
  {
    Directory.Delete(dir, true);
  }

  // Runs the program as its start does and returns what it printed.
  private static string Run(params string[] args)
  {
    // The previous writer is put back in finally, so a throwing Main cannot leave later tests
    // writing to the captured buffer.
    TextWriter console = Console.Out;
    StringWriter captured = new StringWriter();
    Console.SetOut(captured);
    try { RecursiveFileProcessor.Main(args); }
    finally { Console.SetOut(console); }
    return captured.ToString();
  }

  [Fact]
  public void FolderTreeKeepsTheHundredMostFrequentWords()
  {
    string sub = Directory.CreateDirectory(Path.Combine(dir, "sub")).FullName;
    Dictionary<string, int> counts = new Dictionary<string, int>();
    List<string> top = new List<string>(), inSub = new List<string>();
    for (int i = 0; i < 120; i++)
    {
      // The two letters come from i/26 and i%26, so i = 27 gives "qxbb" and all 120 words differ.
      string word = "qx" + (char)('a' + i / 26) + (char)('a' + i % 26);
      top.AddRange(Enumerable.Repeat(word, i + 1));
      inSub.Add(word);
      // Each word appears i+1 times in top.txt and once in sub.txt, and the expected key is upper
      // case.
      counts[word.ToUpper()] = i + 2;
    }
    // The trailing comma has to be stripped for these 300 to count as HARBOUR.
    inSub.AddRange(Enumerable.Repeat("harbour,", 300));
    counts["HARBOUR"] = 300;
    // "the" and "abc1" are rejected words, so they must not appear in the expected counts.
    inSub.AddRange(Enumerable.Repeat("the abc1", 400));
    File.WriteAllText(Path.Combine(dir, "top.txt"), string.Join(" ", top));
    File.WriteAllText(Path.Combine(sub, "sub.txt"), string.Join(" ", inSub));
    string output = Path.Combine(dir, "out.txt");

    string console = Run(dir, output);

    // The counts 2 to 121 and 300 are all distinct, so the top 100 has no ties; sorting both sides
    // ignores the order of the written lines.
    string[] expected = counts.OrderByDescending(c => c.Value).Take(100).Select(c => c.Key + " " + c.Value).OrderBy(l => l).ToArray();
    Assert.Equal(expected, File.ReadAllLines(output).OrderBy(l => l).ToArray());
    Assert.Contains("HARBOUR 300", expected);
    Assert.Contains("Processed file '" + Path.Combine(dir, "top.txt") + "'.", console);
    Assert.Contains("Processed file '" + Path.Combine(sub, "sub.txt") + "'.", console);
    Assert.Matches("DISPLAY STARTS HERE\n(.+\n)*HARBOUR 300\n(.+\n)*DISPLAY ENDS HERE", console);
  }

  [Fact]
  public void OneFileCountsItsWordsAlone()
  {
    File.WriteAllText(Path.Combine(dir, "one.txt"), "Harbour harbour");
    File.WriteAllText(Path.Combine(dir, "other.txt"), "Other");
    string output = Path.Combine(dir, "out.txt");

    // other.txt must not be read, and case is folded, so two spellings give one count.
    Run(Path.Combine(dir, "one.txt"), output);

    Assert.Equal(new[] { "HARBOUR 2" }, File.ReadAllLines(output));
  }

  [Fact]
  public void MissingPathIsRefusedAndTheOutputIsEmpty()
  {
    string missing = Path.Combine(dir, "missing");
    string output = Path.Combine(dir, "out.txt");

    string console = Run(missing, output);

    Assert.Contains(missing + " is not a valid file or directory.", console);
    // The output file is still created, but it has no lines.
    Assert.Equal("", File.ReadAllText(output));
  }

  [Fact]
  public void CheckWordRules()
  {
    string markup = "<B>", digit = "ABC1", stop = "THE", stopComma = "THE,", inside = "W.IN,", alone = "...", dot = "WIN.", bang = "WIN!";
    // Rejected words are markup, digits, stop words and inner punctuation; accepted words lose
    // their trailing mark through the ref argument.
    Assert.False(RecursiveFileProcessor.checkWord(ref markup));
    Assert.False(RecursiveFileProcessor.checkWord(ref digit));
    Assert.False(RecursiveFileProcessor.checkWord(ref stop));
    Assert.False(RecursiveFileProcessor.checkWord(ref stopComma));
    Assert.False(RecursiveFileProcessor.checkWord(ref inside));
    Assert.False(RecursiveFileProcessor.checkWord(ref alone));
    Assert.True(RecursiveFileProcessor.checkWord(ref dot));
    Assert.Equal("WIN", dot);
    Assert.True(RecursiveFileProcessor.checkWord(ref bang));
    Assert.Equal("WIN", bang);
  }
}
