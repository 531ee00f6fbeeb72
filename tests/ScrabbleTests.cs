using System.Linq;
using Xunit;

public class ScrabbleTests : SceneTest
{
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

    void Move(string[] board, string hand, botDifficulty difficulty, languageFormat format = languageFormat.LTR)
    {
        s.bot.boardInput = board;
        s.bot.handInput = hand;
        s.bot.difficultyInput = difficulty;
        s.bot.langFormatInput = format;
        s.bot.recalculateOutput();
    }

    [Fact]
    public void BotPlacesAWordFromItsHand()
    {
        string[] board = (string[])s.Board.Clone();
        s.Move("artsfle", botDifficulty.Smart, languageFormat.LTR);
        Assert.Equal(AIPassOrPlay.Play, s.bot.AIDecisionOutput);
        Assert.Equal("falters", s.bot.wordUsedOutput);
        Assert.Equal("flters", s.bot.lettersUsedOutput);
        Assert.Equal("falters", string.Concat(s.bot.boardOutput.Skip(1).Take(7).Select(row => row[4])));
        Assert.Equal(board, s.bot.boardInput);
        Assert.Equal(board.Select(row => row.Remove(4, 1)), s.bot.boardOutput.Select(row => row.Remove(4, 1)));
    }

    [Fact]
    public void EasyTakesTheLowestValueAndSmartTheHighest()
    {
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
        Move(Board(), "artsfle", botDifficulty.Average);
        Assert.Equal(AIPassOrPlay.Pass, s.bot.AIDecisionOutput);
        s.Move("artsfle", botDifficulty.Average, languageFormat.LTR);
        Move(Board(), "artsfle", botDifficulty.Average);
        Assert.Equal(AIPassOrPlay.Pass, s.bot.AIDecisionOutput);
        Assert.Equal(Board(), s.bot.boardOutput);
    }

    [Fact]
    public void OneETileCannotFillTwoCellsThatNeedE()
    {
        string[] board = Board((5, "00000f000000"));
        Move(board, "e", botDifficulty.Smart);
        Assert.Equal("e", s.bot.lettersUsedOutput);
        Move(board, "ee", botDifficulty.Smart);
        Assert.Equal("ee", s.bot.lettersUsedOutput);
    }

    [Fact]
    public void NoSpotRunsIntoATileBesideIt()
    {
        Move(Board((4, "000001000000"), (5, "00001f0q0000"), (6, "000001000000")), "e", botDifficulty.Smart);
        Assert.Equal(AIPassOrPlay.Pass, s.bot.AIDecisionOutput);
        Move(Board((5, "00001f100000"), (6, "000000q00000")), "e", botDifficulty.Smart);
        Assert.Equal(AIPassOrPlay.Play, s.bot.AIDecisionOutput);
        Assert.Equal('e', s.bot.boardOutput[4][5]);
    }

    [Fact]
    public void RightToLeftPlacesOnlyTilesFromTheHand()
    {
        string[] board = Board((5, "00001f100000"));
        Move(board, "f", botDifficulty.Smart, languageFormat.RTL);
        Assert.Equal(AIPassOrPlay.Pass, s.bot.AIDecisionOutput);
        Move(board, "e", botDifficulty.Smart, languageFormat.RTL);
        Assert.Equal("fe", s.bot.wordUsedOutput);
        Assert.Equal('e', s.bot.boardOutput[4][5]);
    }

    [Fact]
    public void WordListsAreFreshAndScreened()
    {
        AIDictionary dictionary = new AIDictionary();
        System.Collections.Generic.List<string>[] lists = dictionary.getEnglishDictionary();
        Assert.Equal(13, lists.Length);
        for (int i = 0; i < lists.Length; i++)
            Assert.All(lists[i], word => Assert.Equal(i, word.Length));
        Assert.Contains("fa", lists[2]);
        Assert.Contains("eyewitnesses", lists[12]);
        Assert.DoesNotContain("fag", lists[3]);
        Assert.DoesNotContain("fucking", lists[7]);
        lists[2].Clear();
        Assert.Contains("fa", dictionary.getEnglishDictionary()[2]);
    }
}
