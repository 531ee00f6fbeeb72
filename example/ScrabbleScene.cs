using System;
using UnityEngine;

/// <summary>The Scrabble bot: ScrabbleAI added with the editor's Reset and started by the loop.</summary>
public class ScrabbleScene
{
    public ScrabbleAI bot;

    public ScrabbleScene()
    {
        bot = Program.Add<ScrabbleAI>("Scrabble Bot");
        bot.gameObject.SendMessage("Reset");
        Engine.Frame(0.02f);
        Board = bot.boardInput;
    }

    /// <summary>The board that the bot starts with, before any move.</summary>
    public string[] Board;

    /// <summary>One move of the bot on the given board, or on its starting board.</summary>
    public void Move(string hand, botDifficulty difficulty, languageFormat format, string[] board = null)
    {
        bot.boardInput = board ?? Board;
        bot.handInput = hand;
        bot.difficultyInput = difficulty;
        bot.langFormatInput = format;
        bot.recalculateOutput();
        Console.WriteLine($"{difficulty} {format}, hand {hand}: {bot.AIDecisionOutput} {bot.wordUsedOutput}, letters {bot.lettersUsedOutput}");
    }

    public static void Run()
    {
        ScrabbleScene s = new ScrabbleScene();
        Console.WriteLine(string.Join(Environment.NewLine, s.Board));
        s.Move("artsfle", botDifficulty.Easy, languageFormat.LTR);
        s.Move("artsfle", botDifficulty.Smart, languageFormat.LTR);
        Console.WriteLine(string.Join(Environment.NewLine, s.bot.boardOutput));
        s.Move("artsfle", botDifficulty.Average, languageFormat.RTL);
        s.Move("qqq", botDifficulty.Smart, languageFormat.LTR);
        AIDictionary dictionary = new AIDictionary();
        var lists = dictionary.getEnglishDictionary();
        Console.WriteLine($"word lists: {lists.Length} lengths, {lists[2].Count} of 2 letters, {lists[12].Count} of 12, fresh on each call {lists[5] != dictionary.getEnglishDictionary()[5]}");
    }
}
