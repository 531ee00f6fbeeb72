/*
 * Chooses a word for a computer player on a 12 by 12 board of strings, where lowercase letters are
 * tiles and '0', '1' and '2' are non-letter cells. recalculateOutput finds the first tile and
 * flood-fills the tiles connected to it. For each word length it collects every straight run of
 * cells through those tiles as a wordSpot, split by whether the run crosses a '2'.
 * checkValidPosition fills a spot with the first dictionary word that fits the board and the hand.
 * Difficulty decides which lengths are tried and which result wins, and outputAnswer writes the
 * winner into boardOutput.
 */
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// A straight run of cells plus the word being tried there; word starts as the board contents or
/// '0' placeholders and is replaced by the dictionary word once a match is found.
/// </summary>
struct wordSpot
{

    public int startX, startY, endX, endY;
    public int emptySpots, size, wordValue;
    public int dx, dy, bonustype;
    public char[] word;
    public bool valid;

    // constructor
    public wordSpot(int xi, int yi, int xf, int yf, int sz)
    {
        startX = xi; startY = yi; endX = xf; endY = yf; emptySpots = 0; wordValue = 0; bonustype = 1;
        // For the lengths the search uses, exactly one of dx and dy is 1, so stepping by (dx, dy)
        // walks along the spot.
        dx = (startX == endX) ? 0 : 1;
        dy = (startY == endY) ? 0 : 1; size = sz; word = new char[size];

        for (int i = 0; i < size; i++)
            word[i] = '0';
        valid = false;
    }

    /// <summary>
    /// Copies word element by element, so the copies kept in normal, bonus and bestWord do not
    /// share characters with wrd.
    /// </summary>
    public wordSpot(wordSpot ws)
    {
        startX = ws.startX; startY = ws.startY; endX = ws.endX; endY = ws.endY;
        dx = (startX == endX) ? 0 : 1;
        dy = (startY == endY) ? 0 : 1; bonustype = ws.bonustype;
        emptySpots = ws.emptySpots; wordValue = ws.wordValue; valid = ws.valid; size = ws.size;
        word = new char[size];
        for (int i = 0; i < size; i++)
            word[i] = ws.word[i];
    }
}

public class ScrabbleAI : MonoBehaviour
{
    public languageFormat langFormatInput; public botDifficulty difficultyInput; // inputs

    public string[] boardInput; // INPUT
    public string handInput;    // INPUT
    /// <summary>
    /// Each holds lists indexed by word length, read as Dictionary[wrd.size]; after sorting,
    /// Dictionary runs from lowest to highest letter score and hardDictionary the other way.
    /// </summary>
    List<string>[] Dictionary, hardDictionary; // INPUT

    public string[] boardOutput; // OUTPUT
    public string wordUsedOutput; // OUTPUT
    public string lettersUsedOutput; // OUTPUT
    public AIPassOrPlay AIDecisionOutput; // OUTPUT
    char[] lettersUsedOutputChars;

    string[] emptyBoard;
    int[] availAlphabet;
    int[] tempAlphabet;
    int[] startingPoint;
    int[,] visited;
    /// <summary>
    /// Marks spot starts already tried, indexed [x, y, dx], so the horizontal and vertical spots
    /// starting at one cell are tracked separately.
    /// </summary>
    int[,,] wordStartvisited;

    List<wordSpot> normal;
    List<wordSpot> bonus;

    wordSpot wrd;

    /// <summary>
    /// Indexed by character code; only the letters set below are nonzero, and isLetter tests
    /// exactly that.
    /// </summary>
    int[] scoreLookUp;

    void addEnglishLettersScores()
    {
        scoreLookUp['a'] = 1;    scoreLookUp['h'] = 3;    scoreLookUp['n'] = 2;    scoreLookUp['t'] = 1;
        scoreLookUp['b'] = 7;    scoreLookUp['i'] = 2;    scoreLookUp['o'] = 1;    scoreLookUp['u'] = 4;
        scoreLookUp['c'] = 4;    scoreLookUp['j'] = 8;    scoreLookUp['p'] = 6;    scoreLookUp['v'] = 7;
        scoreLookUp['d'] = 3;    scoreLookUp['k'] = 7;    scoreLookUp['q'] = 9;    scoreLookUp['w'] = 5;
        scoreLookUp['e'] = 1;    scoreLookUp['l'] = 4;    scoreLookUp['r'] = 3;    scoreLookUp['x'] = 8;
        scoreLookUp['f'] = 5;    scoreLookUp['m'] = 5;    scoreLookUp['s'] = 2;    scoreLookUp['y'] = 6;
        scoreLookUp['g'] = 6;                                                          scoreLookUp['z'] = 9;
    }

    void dictionaryInitializer()
    {
        AIDictionary tempDictionaryHolder = new AIDictionary();
        AIDictionary tempDictionaryHolder2 = new AIDictionary();

        Dictionary = tempDictionaryHolder.getEnglishDictionary();
        for (int i = 0; i < Dictionary.Length; i++)
        {
            Dictionary[i].Sort(dictionarySorter);
        }

        hardDictionary = tempDictionaryHolder2.getEnglishDictionary();
        for (int i = 0; i < Dictionary.Length; i++)
        {
            hardDictionary[i].Sort(hardDictionarySorter);
        }
    }

    void addLetter(char c, int v)
    {
        scoreLookUp[c] = v;
    }

    int scoreValue(string A)
    {
        int ans = 0;
        for (int i = 0; i < A.Length; i++)
            if (A[i] < 1000 && A[i] >= 0)
                ans += scoreLookUp[A[i]];
        return ans;
    }

    /// <summary>
    /// Highest score first, so the first match in checkValidPosition is the highest-scoring word
    /// that fits.
    /// </summary>
    int hardDictionarySorter(string A, string B)
    {
        return scoreValue(B) - scoreValue(A);
    }


    /// <summary>
    /// Lowest score first, so the Easy and Average searches settle on the cheapest word that fits
    /// each spot.
    /// </summary>
    int dictionarySorter(string A, string B)
    {
        return scoreValue(A) - scoreValue(B);
    }

    void initializeData()
    {
        scoreLookUp = new int[1000];

        addEnglishLettersScores();

        // Only the lowercase run in row index 2 counts as tiles; every digit is a non-letter to
        // isLetter.
        string[] tempBoard = new string[12] {
            "100001000001",
            "020000002020",
            "0020apple200",
            "000200002000",
            "000020020000",
            "102001200201",
            "000002200000",
            "000020020000",
            "000200002000",
            "002000000200",
            "020000000020",
            "100001000001"
        };
        
        emptyBoard = tempBoard;
        boardInput = emptyBoard;
        // All three names refer to the same array at this point; recalculateOutput gives
        // boardOutput its own array before anything is written.
        boardOutput = emptyBoard;

        dictionaryInitializer();

        // Stays empty until calcStartPoint finds a tile; the search then has no spot to try.
        startingPoint = new int[0];

    }

    void setAvailAlphabet()
    {
        availAlphabet = new int[1000];
        // Counts each hand character by its code, so repeated letters add up; for example, the
        // hand "abcaihje" gives 'a' a count of 2.
        for (int i = 0; i < handInput.Length; i++)
        {
            availAlphabet[handInput[i]]++;
        }
    }

    public void calcStartPoint()
    {
        // Scans row by row, left to right, and keeps the first tile it meets; if the board has no
        // tile, startingPoint keeps its previous value.
        for (int i = 0; i < boardInput.Length; i++)
            for (int j = 0; j < boardInput[0].Length; j++)
                if (isChar(j, i))
                {
                    startingPoint = new int[2];
                    startingPoint[0] = j;
                    startingPoint[1] = i;
                    return;
                }
    }

    void replaceBoardChar(char c, int x, int y)
    {
        char[] temp = boardOutput[y].ToCharArray();
        temp[x] = c;
        boardOutput[y] = new string(temp);
    }

    bool isOutOfBounds(int x, int y)
    {
        return (x < 0 || y < 0 || y >= boardInput.Length || x >= boardInput[0].Length);
    }

    bool isLetter(char c)
    {
        return (scoreLookUp[c] != 0);
    }

    bool isChar(int x, int y)
    {
        return (!isOutOfBounds(x, y) && isLetter(boardInput[y][x]));
    }

    /// <summary>
    /// True when s agrees with every tile already in the spot and the hand can supply the other
    /// letters. For RTL vertical spots, both loops read s from its end.
    /// </summary>
    bool match(string s)
    {
        int letterStep = 1;
        int letterIndex = 0;

        if (langFormatInput == languageFormat.RTL && wrd.dy == 1)
        {
            letterIndex = wrd.size - 1;
            letterStep = -1;
        }
        int firstLetterIndex = letterIndex;

        for (int i = 0; i < wrd.size; i++)
        {
            // A cell that already holds a tile must equal the word's letter at that position; open
            // cells accept any letter in this loop.
            if (isLetter(wrd.word[i]) && wrd.word[i] != s[letterIndex])
                return false;
            letterIndex += letterStep;
        }

        // Counts hand letters drawn for this word only. Example: a hand with one 'e' cannot fill
        // two open cells that both need 'e'. Cell i takes s[letterIndex], as in the loop above.
        tempAlphabet = new int[1000];
        letterIndex = firstLetterIndex;
        for (int i = 0; i < wrd.size; i++, letterIndex += letterStep)
        {
            if (isLetter(s[letterIndex]) && !isLetter(wrd.word[i]))
            {
                int ch = s[letterIndex];
                tempAlphabet[ch]++;

                if (tempAlphabet[ch] > availAlphabet[ch])
                    return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Returns 0 when either end is off the board or any cell is '1', returns 2 when the run
    /// crosses a '2', and returns 1 otherwise.
    /// </summary>
    int getWordSpotType()
    {
        int foundBonusTile = 0;

        if (!isOutOfBounds(wrd.startX, wrd.startY) && !isOutOfBounds(wrd.endX, wrd.endY))
        {
            for (int i = 0, x = wrd.startX, y = wrd.startY; i < wrd.size; i++)
            {
                if (boardInput[y][x] == '2')
                    foundBonusTile = 1;
                if (boardInput[y][x] == '1')
                    return 0;

                x += wrd.dx;
                y += wrd.dy;
            }
            return 1 + foundBonusTile;
        }
        return 0;
    }

    bool checkValidPosition()
    {
        // The cells just before the start and just after the end must both be free of tiles;
        // otherwise the word would run into a neighbouring tile.
        int x1 = wrd.startX - wrd.dx;
        int y1 = wrd.startY - wrd.dy;

        int x2 = wrd.endX + wrd.dx;
        int y2 = wrd.endY + wrd.dy;

        if (!isChar(x1, y1) && !isChar(x2, y2))
        {
            // Several tiles in the flood fill can list the same spot, so this mark makes each
            // start and direction be tested once per DFSPositionsInit call.
            if (wordStartvisited[wrd.startX, wrd.startY, wrd.dx] == 1)
                return false;

            wordStartvisited[wrd.startX, wrd.startY, wrd.dx] = 1;

            for (int i = 0, x = wrd.startX, y = wrd.startY; i < wrd.size; i++)
            {
                if (!isChar(x, y))
                {
                    wrd.emptySpots++;
                    // An open cell with a tile on either side across the word's direction is
                    // refused, and so is a spot that needs more open cells than the hand has
                    // letters.
                    if (isChar(x + wrd.dy, y + wrd.dx) || isChar(x - wrd.dy, y - wrd.dx) || wrd.emptySpots > handInput.Length)
                        return (wrd.valid = false);
                }
                wrd.word[i] = boardInput[y][x];

                x += wrd.dx;
                y += wrd.dy;
            }

            if (wrd.emptySpots == 0)
                return (wrd.valid = false);


            List<string> tempDict;
            if (difficultyInput == botDifficulty.Smart)
                tempDict = hardDictionary[wrd.size];
            else
                tempDict = Dictionary[wrd.size];

            // Stops at the first match, so the sort order decides which word is chosen; if no word
            // matches, wrd.valid stays false.
            foreach (string s in tempDict)
            {
                if (match(s))
                {
                    wrd.word = s.ToCharArray();
                    wrd.valid = true;
                    wrd.wordValue = scoreValue(s);
                    break;
                }
            }

            return wrd.valid;
        }

        return false;
    }

    void checkPosition(int x, int y, int sz)
    {
        // Tries every window of length sz that covers (x, y), horizontal windows first and then
        // vertical ones; for example, x = 5 and sz = 3 give starts 3, 4 and 5.
        for (int ux = x - sz + 1; ux <= x; ux++)
        {
            wrd = new wordSpot(ux, y, ux + sz - 1, y, sz);
            int res = getWordSpotType();
            if (res == 1)
                normal.Add(new wordSpot(wrd));
            else if (res == 2)
            {
                // bonustype is set on wrd before the copy so that the stored spot carries type 2;
                // new spots start at 1.
                wrd.bonustype = 2;
                bonus.Add(new wordSpot(wrd));
            }
        }

        for (int uy = y - sz + 1; uy <= y; uy++)
        {
            wrd = new wordSpot(x, uy, x, uy + sz - 1, sz);
            int res = getWordSpotType();

            if (res == 1)
                normal.Add(new wordSpot(wrd));
            else if (res == 2)
            {
                wrd.bonustype = 2;
                bonus.Add(new wordSpot(wrd));
            }

        }
    }

    void DFSPositions(int x, int y, int sz)
    {
        // Flood fill over tiles joined edge to edge, so only the group holding startingPoint is
        // searched; visited stops a tile from being processed twice.
        if (isChar(x, y) && visited[x, y] != 1)
        {
            visited[x, y] = 1;
            checkPosition(x, y, sz);
            DFSPositions(x + 1, y, sz);
            DFSPositions(x - 1, y, sz);
            DFSPositions(x, y + 1, sz);
            DFSPositions(x, y - 1, sz);
        }
    }

    void DFSPositionsInit(int sz, int priority)
    {
        // The marks are reset for each length, and the 12 by 12 sizes tie the search to a 12 by 12
        // board.
        visited = new int[12, 12];
        wordStartvisited = new int[12, 12, 2];

        normal = new List<wordSpot>();
        bonus = new List<wordSpot>();
        wrd = new wordSpot();

        if (startingPoint.Length > 0)
            DFSPositions(startingPoint[0], startingPoint[1], sz);

        List<wordSpot> searchWordsFirst;

        // priority 1 tries normal spots first and any other value tries bonus spots first; the
        // other list is the fallback.
        if (priority == 1)
            searchWordsFirst = normal;
        else
            searchWordsFirst = bonus;

        foreach (wordSpot v in searchWordsFirst)
        {
            wrd = new wordSpot(v);
            // Returns at the first valid spot and leaves it in wrd; if no spot is valid, wrd ends
            // with valid false for the caller to test.
            if (checkValidPosition())
                return;
        }

        if (priority == 1)
            searchWordsFirst = bonus;
        else
            searchWordsFirst = normal;
        foreach (wordSpot v in searchWordsFirst)
        {
            wrd = new wordSpot(v);
            if (checkValidPosition())
                return;
        }
    }

    void outputAnswer(wordSpot ws)
    {
        int letterStep = 1;
        int letterIndex = 0;

        if (langFormatInput == languageFormat.RTL)
        {
            if (ws.dy == 1)
            {
                letterIndex = ws.size - 1;
                letterStep = -1;
            }
        }

        lettersUsedOutputChars = new char[ws.emptySpots];

        wordUsedOutput = new string(ws.word);

        // Only open cells receive a letter and are added to lettersUsedOutput, in board order;
        // these are the same cells counted in emptySpots, so j stays in range.
        for (int i = 0, x = ws.startX, y = ws.startY, j = 0; i < ws.size; i++)
        {
            if (!isChar(x, y))
            {
                replaceBoardChar(ws.word[letterIndex], x, y);
                lettersUsedOutputChars[j++] = ws.word[letterIndex];
            }

            x += ws.dx;
            y += ws.dy;
            letterIndex += letterStep;
        }
        lettersUsedOutput = new string(lettersUsedOutputChars);
    }

    bool lookForAnswerBasedOnDifficulty()
    {
        wordSpot bestWord;
        bestWord = new wordSpot();
        bestWord.valid = false;

        if (difficultyInput == botDifficulty.Easy)
        {
            // Value 10000 with type 2 lets the first valid word always replace this placeholder.
            bestWord.wordValue = 10000;
            bestWord.bonustype = 2;

            for (int i = 2; i <= 12; i++)
            {
                DFSPositionsInit(i, 1);
                // Takes a lower-scoring word unless that means moving from a normal spot to a
                // bonus spot, and always moves from a bonus spot to a normal one; for example,
                // with a best of value 6 in a type 1 spot, a value 4 word in a type 2 spot is
                // refused.
                if (wrd.valid && ((wrd.wordValue < bestWord.wordValue && bestWord.bonustype >= wrd.bonustype) || (bestWord.bonustype == 2 && wrd.bonustype == 1)))
                    bestWord = new wordSpot(wrd);
            }
        }
        else if (difficultyInput == botDifficulty.Average)
        {
            // Random.Range with int arguments excludes the upper bound, so priority is 1 or 2.
            int priority = Random.Range(1, 3);
            bestWord.bonustype = -1;
            // Tries lengths 6 down to 2, then 7 up to 12, and stops once a result sits in the
            // preferred spot type; each valid result overwrites the previous one.
            for (int i = 6; i >= 2 && (bestWord.valid == false || priority != bestWord.bonustype); i--)
            {
                DFSPositionsInit(i, priority);
                if (wrd.valid)
                    bestWord = new wordSpot(wrd);
            }

            for (int i = 7; i <= 12 && (bestWord.valid == false || priority != bestWord.bonustype); i++)
            {
                DFSPositionsInit(i, priority);
                if (wrd.valid)
                    bestWord = new wordSpot(wrd);
            }
        }
        else if (difficultyInput == botDifficulty.Smart)
        {
            // Mirrors Easy: a higher value wins in the same or a better spot type, and a bonus
            // spot always beats a normal one; value -1 and the default type 0 let the first valid
            // word in.
            bestWord.wordValue = -1;
            for (int i = 2; i <= 12; i++)
            {
                DFSPositionsInit(i, 2);
                if (wrd.valid && ((wrd.wordValue > bestWord.wordValue && bestWord.bonustype <= wrd.bonustype) || (bestWord.bonustype == 1 && wrd.bonustype == 2)))
                    bestWord = new wordSpot(wrd);
            }
        }

        if (bestWord.valid)
            outputAnswer(bestWord);

        return bestWord.valid;
    }

    void simulateTests()
    {
        char[] temp = new char[8];

        for (int i = 0; i < 8; i++)
        {
            // Picks 8 random lowercase letters.
            temp[i] = (char)(Random.Range(0, 26) + 'a');
        }

        handInput = new string(temp);
        boardOutput = boardInput;
    }

    public void recalculateOutput()
    {
        calcStartPoint();
        // A separate array keeps outputAnswer's writes out of boardInput, which isChar reads to
        // find the open cells.
        boardOutput = new string[12];
        
        for (int i = 0; i < 12; i++)
        {
            boardOutput[i] = boardInput[i];
        }
        
        setAvailAlphabet();
        bool res = lookForAnswerBasedOnDifficulty();

        if (!res)
        {
            AIDecisionOutput = AIPassOrPlay.Pass;
        }
        else
        {
            AIDecisionOutput = AIPassOrPlay.Play;
        }
    }

    void setData(string[] boardInp,string handInp,botDifficulty diff,languageFormat langF)
    {
        boardInput = boardInp; handInput = handInp; setAvailAlphabet();
        difficultyInput = diff; langFormatInput = langF;
    }

    void Reset()
    {
        initializeData();
        setData(emptyBoard, "abcaihje", botDifficulty.Average,languageFormat.LTR);
    }

    void Start()
    {
        initializeData();
        dictionaryInitializer();
    }
}
