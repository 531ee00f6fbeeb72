using System.Collections.Generic;
using UnityEngine;

public partial class AIDictionary: MonoBehaviour {
    /// <summary>
    /// Each call constructs a new ScrabbleDictionary, and its constructor calls GetAllScrabbleWords
    /// again, so the full word lists are rebuilt on every call. Callers that need the lists more
    /// than once should keep the returned array rather than calling this repeatedly.
    /// </summary>
    public List<string>[] getEnglishDictionary() {
        // The array comes straight from GetWordsByLength, so this method adds no copying or
        // filtering of its own.
        ScrabbleDictionary d = new ScrabbleDictionary();
        return d.GetWordsByLength();
    }

    /// <summary>
    /// Holds the fixed screening list. It is private and nested, so only AIDictionary can reach it.
    /// </summary>
    private class BadDictionary {
        /// <summary>
        /// Builds a fresh list on every call, and the caller owns it, so changes to the result
        /// never reach later calls. The entries keep the order they are added in here. An entry is
        /// matched in this spelling, whatever its case.
        /// </summary>
        public List<string> GetAllDirtyWords() {

            // Starts empty and only grows through the Add calls below. Nothing removes entries, so
            // the method never returns null or an empty list.
            List<string> words = new List<string>();

            words.Add("pimp");
            words.Add("pimps");
            words.Add("slut");
            words.Add("sluts");
            words.Add("bimbo");
            words.Add("bimbos");
            words.Add("prostitute");
            words.Add("prostitutes");
            words.Add("prostitution");
            words.Add("whore");
            words.Add("whores");
            words.Add("harlot");
            words.Add("harlots");
            words.Add("tits");
            words.Add("dick");
            words.Add("dicks");
            words.Add("fuck");
            words.Add("kaif");
            words.Add("kaifs");
            words.Add("nymphomania");
            words.Add("nymphomaniac");
            words.Add("nymphomaniacs");
            words.Add("heroin");
            // This entry is capitalised while the others are lower case. An exact, case-sensitive
            // comparison against lower-case input will not match it, so callers need a
            // case-insensitive comparison to catch it.
            words.Add("Pedophilia");
            words.Add("pedophil");
            words.Add("pedophils");
            words.Add("necrophile");
            words.Add("necrophiles");
            words.Add("necrophilia");
            words.Add("marijuana");
            words.Add("junkey");
            words.Add("junkies");
            words.Add("dope");
            words.Add("dopes");
            words.Add("pubic");
            words.Add("zoophile");
            words.Add("zoophiles");
            words.Add("zoophilia");
            words.Add("cocaine");
            words.Add("crack");
            words.Add("fucking");
            words.Add("fucked");
            words.Add("fucker");
            words.Add("fuckers");
            words.Add("asshole");
            words.Add("assholes");
            words.Add("idiot");
            words.Add("idiots");
            words.Add("nigger");
            words.Add("niggers");
            words.Add("kike");
            words.Add("kikes");
            words.Add("nazi");
            words.Add("nazis");
            words.Add("bastard");
            words.Add("bastards");
            words.Add("sex");
            words.Add("bitch");
            words.Add("bitches");
            words.Add("horny");
            words.Add("condom");
            words.Add("condoms");
            words.Add("asshead");
            words.Add("assfucker");
            words.Add("assfuckers");
            words.Add("anal");
            words.Add("ass");
            words.Add("anals");
            words.Add("asshopper");
            words.Add("assjacker");
            words.Add("asslick");
            words.Add("asslicker");
            words.Add("assmonkey");
            words.Add("assmunch");
            words.Add("assnigger");
            words.Add("shit");
            words.Add("shits");
            words.Add("bullshit");
            words.Add("pussy");
            words.Add("asssucker");
            words.Add("fag");
            words.Add("fags");
            words.Add("pander");
            words.Add("bitchass");
            words.Add("bampot");
            words.Add("bitchtits");
            words.Add("bitchy");
            words.Add("blowjob");
            words.Add("blowjobs");
            words.Add("porn");
            words.Add("porns");
            words.Add("porno");
            words.Add("pornos");
            words.Add("pornstar");
            words.Add("pornstars");
            words.Add("boner");
            words.Add("buttfucka");
            words.Add("buttfucker");
            words.Add("cunt");
            words.Add("cunts");
            words.Add("cum");
            words.Add("cums");
            words.Add("cumslut");
            words.Add("cumsluts");
            words.Add("cooter");
            words.Add("cunnie");
            words.Add("chink");
            words.Add("cock");
            words.Add("cocks");
            words.Add("chinks");
            words.Add("cockfucker");
            words.Add("cockface");
            words.Add("erection");
            words.Add("erections");
            words.Add("orgy");
            words.Add("orgies");
            words.Add("orgasm");
            words.Add("dildo");
            words.Add("dildos");
            words.Add("dipshit");
            words.Add("dumshit");
            words.Add("dyke");
            words.Add("penis");
            words.Add("prick");
            words.Add("pricks");
            words.Add("poonani");
            words.Add("poonany");
            words.Add("pussies");
            words.Add("pussylicking");
            words.Add("homosexual");
            words.Add("homosexuals");
            words.Add("foreskin");
            words.Add("foreskins");
            words.Add("lesbian");
            words.Add("lesbians");
            words.Add("hitler");
            words.Add("jerk");
            words.Add("jerks");
            words.Add("faggot");
            words.Add("faggots");
            words.Add("fagtard");
            words.Add("fatass");
            words.Add("fuckersucker");
            words.Add("motharfucker");
            words.Add("motharfuckers");
            words.Add("fuckboy");
            words.Add("fuckbag");
            words.Add("fuckbutt");
            words.Add("fuckbutter");
            words.Add("fuckoff");
            words.Add("fagfucker");
            words.Add("fucknut");
            words.Add("fucks");
            words.Add("fuckstick");
            words.Add("gayfuck");
            words.Add("gayass");
            words.Add("goddamn");
            words.Add("goddamnit");
            words.Add("gook");
            words.Add("guido");
            words.Add("heeb");
            words.Add("handjob");
            words.Add("handjobs");
            words.Add("ho");
            words.Add("hoe");
            words.Add("homo");
            words.Add("honkey");
            words.Add("humping");
            words.Add("jackass");
            words.Add("jizz");
            words.Add("jerkass");
            words.Add("jap");
            words.Add("kyke");
            words.Add("kunt");
            words.Add("kooch");
            words.Add("kootch");
            words.Add("kraut");
            words.Add("lameass");
            words.Add("lesbo");
            words.Add("lardass");
            words.Add("mothafucka");
            words.Add("motharfucking");
            words.Add("mick");
            words.Add("muff");
            words.Add("minge");
            words.Add("orgasms");
            words.Add("nigga");
            words.Add("negro");
            words.Add("niglet");
            words.Add("nutsack");
            words.Add("nigaboo");
            words.Add("pornographic");
            words.Add("pornographics");
            words.Add("pornography");
            words.Add("puto");
            // This word was already added earlier, so the list holds it twice. Count is therefore
            // one more than the number of distinct words, and a caller that needs unique entries
            // has to remove duplicates.
            words.Add("foreskins");
            words.Add("queef");
            words.Add("queer");
            words.Add("renob");
            words.Add("rimjob");
            words.Add("ruski");
            words.Add("snatch");
            words.Add("spic");
            words.Add("spick");
            words.Add("shiznit");
            words.Add("skank");
            words.Add("sandnigger");
            words.Add("shitbag");
            words.Add("shitdick");
            words.Add("scrote");
            words.Add("shithole");
            words.Add("shithouse");
            words.Add("shithead");
            words.Add("spook");
            words.Add("slutbag");
            words.Add("suckass");
            words.Add("tit");
            words.Add("titfuck");
            words.Add("twat");
            words.Add("twats");
            words.Add("tard");
            words.Add("unclefucker");
            words.Add("vegina");
            words.Add("veginas");
            words.Add("vag");
            words.Add("wank");
            words.Add("wanks");
            words.Add("wanked");
            words.Add("wankjob");
            words.Add("wanker");
            words.Add("wanking");
            return words;
        }
    }

    public partial class ScrabbleDictionary {
        /// <summary>
        /// Set once in the constructor and never reassigned in this class, so every GetWordsByLength
        /// call on an instance returns the same array.
        /// </summary>
        private List<string>[] wordsByLength;
        /// <summary>
        /// All loading happens here, so creating an instance costs as much as GetAllScrabbleWords
        /// does. If that call throws, no instance is created.
        /// </summary>
        public ScrabbleDictionary() { 
            wordsByLength = GetAllScrabbleWords();
        }

        /// <summary>
        /// Builds new lists on every call from the letter methods, indexed by word length up to the
        /// longest word, every index holding a list. Words of the screening list are left out
        /// whatever their case.
        /// </summary>
        private List<string>[] GetAllScrabbleWords() {
            List<string> words = new List<string>();
            LettersE(words);
            LettersF(words);

            HashSet<string> dirtyWords = new HashSet<string>(new BadDictionary().GetAllDirtyWords(), System.StringComparer.OrdinalIgnoreCase);
            int longest = 0;
            foreach (string word in words)
                longest = System.Math.Max(longest, word.Length);

            List<string>[] dict = new List<string>[longest + 1];
            for (int i = 0; i < dict.Length; i++)
                dict[i] = new List<string>();
            foreach (string word in words)
                if (!dirtyWords.Contains(word))
                    dict[word.Length].Add(word);
            return dict;
        }

        /// <summary>
        /// Returns the stored array itself, not a copy. Changing any of its lists changes what
        /// later callers of this same instance see. A new ScrabbleDictionary instance gets its own
        /// array from GetAllScrabbleWords.
        /// </summary>
        public List<string>[] GetWordsByLength() {
            return wordsByLength;
        }
    }
}
