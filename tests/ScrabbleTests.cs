/*
 * Runs the word bot on 12 by 12 boards of letter strings, where '0' marks an empty cell, and
 * checks its pass or play decision, the word and letters it used, and its output board.
 * ScrabbleScene.Move takes a hand, a difficulty, a reading direction and an optional board. The
 * results are read back from the bot's output fields.
 */
using System.Linq;
using Xunit;

public class ScrabbleTests : SceneTest
{
    /// <summary>
    /// xUnit creates a new class instance for each test, so every test gets its own scene.
    /// </summary>
    readonly ScrabbleScene s;

    public ScrabbleTests()
    {
        s = new ScrabbleScene();
    }

    /// <summary>An open 12 by 12 board with the given rows replaced.</summary>
    static string[] Board(params (int row, string cells)[] rows)
    {
        string[] board = Enumerable.Repeat("000000000000", 12).ToArray();
        foreach ((int row, string cells) in rows)
            board[row] = cells;
        return board;
    }

    [Fact]
    public void BotPlacesAWordFromItsHand()
    {
        string[] board = (string[])s.Board.Clone();
        s.Move("artsfle", botDifficulty.Smart, languageFormat.LTR);
        Assert.Equal(AIPassOrPlay.Play, s.bot.AIDecisionOutput);
        Assert.Equal("falters", s.bot.wordUsedOutput);
        // The a is already on the board in column 4, so only the other six letters come from the
        // hand.
        Assert.Equal("flters", s.bot.lettersUsedOutput);
        Assert.Equal("falters", string.Concat(s.bot.boardOutput.Skip(1).Take(7).Select(row => row[4])));
        // The input board must be left unchanged, and the output may differ only in column 4,
        // where the word is written down rows 1 to 7.
        Assert.Equal(board, s.bot.boardInput);
        Assert.Equal(board.Select(row => row.Remove(4, 1)), s.bot.boardOutput.Select(row => row.Remove(4, 1)));
    }

    [Fact]
    public void EasyTakesTheLowestValueAndSmartTheHighest()
    {
        // From the same hand, Easy picks the lowest-scoring word and Smart picks the highest.
        s.Move("artsfle", botDifficulty.Easy, languageFormat.LTR);
        Assert.Equal("eta", s.bot.wordUsedOutput);
        s.Move("artsfle", botDifficulty.Smart, languageFormat.LTR);
        Assert.Equal("falters", s.bot.wordUsedOutput);
    }

    [Fact]
    public void AHandThatFitsNothingPasses()
    {
        s.Move("qqq", botDifficulty.Average, languageFormat.LTR);
        Assert.Equal(AIPassOrPlay.Pass, s.bot.AIDecisionOutput);
        Assert.Equal(s.Board, s.bot.boardOutput);
    }

    [Fact]
    public void ABoardWithNoTilesPasses()
    {
        s.Move("artsfle", botDifficulty.Average, languageFormat.LTR, Board());
        Assert.Equal(AIPassOrPlay.Pass, s.bot.AIDecisionOutput);
        s.Move("artsfle", botDifficulty.Average, languageFormat.LTR);
        // A pass on an empty board must still follow a real play, and its output must be the empty
        // board, not the board from the earlier move.
        s.Move("artsfle", botDifficulty.Average, languageFormat.LTR, Board());
        Assert.Equal(AIPassOrPlay.Pass, s.bot.AIDecisionOutput);
        Assert.Equal(Board(), s.bot.boardOutput);
    }

    [Fact]
    public void OneETileCannotFillTwoCellsThatNeedE()
    {
        string[] board = Board((5, "00000f000000"));
        s.Move("e", botDifficulty.Smart, languageFormat.LTR, board);
        Assert.Equal("e", s.bot.lettersUsedOutput);
        // With one e, no word needing two e's is chosen. With two e's, the word uses both.
        s.Move("ee", botDifficulty.Smart, languageFormat.LTR, board);
        Assert.Equal("ee", s.bot.lettersUsedOutput);
    }

    [Fact]
    public void NoSpotRunsIntoATileBesideIt()
    {
        // Every open cell next to the f is blocked here, so the bot must pass.
        s.Move("e", botDifficulty.Smart, languageFormat.LTR, Board((4, "000001000000"), (5, "00001f0q0000"), (6, "000001000000")));
        Assert.Equal(AIPassOrPlay.Pass, s.bot.AIDecisionOutput);
        // Below the f, an e would sit beside the q. The only allowed spot is above the f, at row
        // 4, column 5.
        s.Move("e", botDifficulty.Smart, languageFormat.LTR, Board((5, "00001f100000"), (6, "000000q00000")));
        Assert.Equal(AIPassOrPlay.Play, s.bot.AIDecisionOutput);
        Assert.Equal('e', s.bot.boardOutput[4][5]);
    }

    [Fact]
    public void RightToLeftPlacesOnlyTilesFromTheHand()
    {
        string[] board = Board((5, "00001f100000"));
        // A hand of only f cannot form a word from hand tiles, so the bot passes. The e is then
        // placed above the f, and the word is reported as "fe".
        s.Move("f", botDifficulty.Smart, languageFormat.RTL, board);
        Assert.Equal(AIPassOrPlay.Pass, s.bot.AIDecisionOutput);
        s.Move("e", botDifficulty.Smart, languageFormat.RTL, board);
        Assert.Equal("fe", s.bot.wordUsedOutput);
        Assert.Equal('e', s.bot.boardOutput[4][5]);
    }

    [Fact]
    public void WordListsAreFreshAndScreened()
    {
        AIDictionary dictionary = new AIDictionary();
        System.Collections.Generic.List<string>[] lists = dictionary.getEnglishDictionary();
        // Each list at index i holds only words of length i, for lengths 0 to 12.
        Assert.Equal(13, lists.Length);
        for (int i = 0; i < lists.Length; i++)
            Assert.All(lists[i], word => Assert.Equal(i, word.Length));
        Assert.Contains("fa", lists[2]);
        Assert.Contains("eyewitnesses", lists[12]);
        // Screened words must be missing from their lists.
        Assert.DoesNotContain("fag", lists[3]);
        Assert.DoesNotContain("fucking", lists[7]);
        // Clearing a returned list must not affect the next call, so each call builds new lists.
        lists[2].Clear();
        Assert.Contains("fa", dictionary.getEnglishDictionary()[2]);
    }
}
