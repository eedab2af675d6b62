/*
 * Checks a proposed name and returns an empty string when it passes, or a short reason text when
 * it fails. The input is first walked byte by byte as UTF-8. Any four-byte lead byte rejects it at
 * once, and each complete two- or three-byte character is compared with every entry of the emoji
 * table held by cs_xml_data. Whitespace-only input is rejected next, then any include-list entry
 * found anywhere in the lowercased text, then any match-list entry equal to a whole word. The word
 * lists are static arrays shared by every caller.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;

public class cs_rename_data
{   
    public static int ICON_COUNT = 32;
    /// <summary>
    /// Standard UTF-8 lead-byte masks. Top four bits set starts a four-byte character, top three
    /// bits a three-byte one, and top two bits a two-byte one.
    /// </summary>
    public static byte codePointFlag4 = 0xf0;
    public static byte codePointFlag3 = 0xe0;
    public static byte codePointFlag2 = 0xc0;

    private static string[] _rndNamePool =
    {
        "Aaron",           "AbigailAbel",      "AbbyAbraham",
        "AdaAdam",         "AdelaideAdrian",   "AdelineAlva",
        "AlexandraAlex",  "AilsaAlexander",    "AimeeAlan" ,
        "AliceAlbert" ,    "AlinaAlfred" ,     "AllisonAndrew",
        "AmandaAndy",      "AmyAngus",         "AmberAnthony",
        "AnastasiaArthur", "AndreaAustin",     "AngelaBen",
        "AngeliaBenson",   "AngelinaBill",     "AnnBob",
        "AnneBrandon" ,    "AnnieBrant",       "AnitaBrent",
        "ArielBrian" ,     "AprilBruce" ,      "AshleyCarl",
        "AvivaCary",       "BarbaraCaspar",    "BeataCharles" ,
        "BeatriceCheney",  "BeckyChris",       "BettyChristian" ,
        "BlancheChristopher" , "BonnieColin",  "BrendaCosmo",
        "CamilleDaniel" ,  "CandiceDennis" ,   "CarinaDerek" ,
        "CarmenDonald" ,   "CarolDouglas" ,    "CarolineDavid",
        "CarryDenny",      "CarrieEdgar",      "CassandraEdward",
        "CassieEdwin",     "CatherineElliott", "CathyElvis",
        "ChelseaEric",     "CharleneEvan",     "CharlotteFrancis",
        "CherryFrank",     "CherylFranklin",  "ChrisFred",
        "ChristinaGabriel", "ChristineGaby",   "ChristyGarfield",
        "CindyGary",        "ClaudiaGavin",    "ClementGeorge",
        "ClorisGino",       "ConnieGlen",      "ConstanceGlendon",
        "CoraHarrison",    "CorrineHugo",     "CrystalHunk",
        "DaisyHoward",     "DaphneHenry",     "DarcyIgnativs",
        "DebbieIvan",      "DeborahIsaac",    "DebraJack",
        "DemiJackson",     "DianaJacob" ,     "DoloresJames" ,
        "DonnaJason" ,     "DorisJeffery" ,   "EdithJerome" ,
        "EdithaJerry",     "ElaineJesse",     "EleanorJim",
        "ElizabethJimmy",  "EllaJoe",         "EllenJohn",
        "EllieJohnny",     "EmeraldJoseph",   "EmilyJoshua",
        "EmmaJustin" ,     "EnidKeith",       "ElsaKen" ,
        "EricaKenneth",    "EstelleKenny"  ,  "EstherKevin" ,
        "EudoraLance"    ,  "EvaLarry" ,       "EveLaurent" ,
        "FannieLawrence" , "FionaLeander" ,   "FrancesLee" ,
        "FredericaLeo" ,   "FriedaLeonard" ,  "GinaLeopold" ,
        "GillianLoren"   , "GladysLori"   ,   "GloriaLorin" ,
        "GraceLuke" ,      "GretaMarcus"   ,  "GwendolynMarcy" ,
        "HannahMark" ,     "HelenaMarks" ,    "HellenMars" ,
        "HebeMartin"   ,   "HeidiMatthew"  ,  "IngridMichael" ,
        "IsharaMike"   ,   "IreneNeil"     ,  "IrisNicholas" ,
        "IvyOliver"    ,   "JacquelineOscar",  "JamiePaul" ,
        "JanePatrick"  ,   "JanetPeter"    ,  "JeanPhilip" ,
        "JessicaPhoebe" ,  "JessieQuentin" ,  "JenniferRandall" ,
        "JennyRandolph" ,  "JillRandy" ,      "JoanReed" ,
        "JoannaRex"     ,  "JocelynRichard" , "JosephineRichie" ,
        "JosieRobert"   ,  "JoyRobin" ,       "JoyceRobinson" ,
        "JudithRock"    ,  "JudyRoger" ,      "JuliaRoy" ,
        "JulianaRyan"   ,  "JulieSam" ,        "JuneSammy" ,
        "KarenSamuel"   ,  "KaridaScott" ,     "KatherineSean" ,
        "KateShawn" ,      "KathySidney" ,     "KatrinaSimon" ,
        "KaySolomon" ,     "KellySpark"  ,     "KittySpencer" ,
        "LareinaSpike" ,    "LauraStanley"  ,  "LenaSteven" ,
        "LydiaStuart"  ,   "LillianTerence" ,  "LindaTerry" ,
        "LisaTimothy"  ,   "LizTommy" ,        "LorraineTom" ,
        "LouisaThomas" ,   "LouiseTony" ,      "LuciaTyler" ,
        "LucyVan" ,        "LucineVern" ,     "LuluVernon" ,
        "LynnVincent" ,     "MaggieWarren" ,   "MamieWesley" ,
        "MandaWilliam" ,  "Mandy"  ,      "Margaret"  ,
        "Mariah"     ,   "Martha" ,     "Mary" ,
        "Matilda"   ,    "Maureen" ,      "Mavis" ,
        "Maxine"   ,     "May" ,     "Mayme" ,
        "Megan" ,      "Melinda" ,      "Melissa" ,
        "Melody" ,      "Mercedes" ,      "Meredith" ,
        "Michelle" ,      "Milly" ,      "Miranda" ,
        "Miriam"  ,      "Miya" ,      "Molly" ,
        "Monica"  ,      "Nancy" ,      "Natalie" ,
        "Natasha"  ,     "Nicole" ,      "Nikita" ,
        "Nina" ,      "Olina"  ,      "Oprah" ,
        "Pamela"  ,       "Paula" ,      "Pauline" ,
        "Pearl"  ,       "Peggy" ,      "Philomena" ,
        "Phoebe"  ,       "Phyllis" ,      "Polly" ,
        "Priscilla"  ,       "Quentina" ,      "Rachel" ,
        "Rebecca" ,       "Regina" ,      "Rita" ,
        "Rose"     ,     "Roxanne" ,       "Ruth" ,
        "Sabrina" ,       "Sandra" ,        "Samantha" ,
        "Sandy" ,       "Sarah" ,        "Selma" ,
        "Selina" ,       "Serena" ,        "Sharon" ,
        "Sheila" ,       "Shelley" ,        "Sherry" ,
        "Shirley" ,       "Silvia" ,        "Sonia" ,
        "Stacy" ,       "Stella" ,        "Stephanie" ,
        "Sue" ,       "Sunny" ,        "Susan" ,
        "Tamara" ,       "Tammy" ,        "Tess" ,
        "Teresa" ,       "Tiffany" ,        "Tina" ,
        "Tracy" ,       "Vanessa" ,        "Vicky" ,
        "Victoria" ,       "Vivian" ,        "Wanda" ,
        "Wendy" ,       "Winnie" ,        "Yolanda" ,
        "Yvette" ,       "Yvonne" ,        "Zoey"
    };

    /// <summary>
    /// Compared, ignoring case, with whole words of the split input, so "ass" rejects the word
    /// "ass" but not "classy". Repeated entries do no harm because the first hit returns.
    /// </summary>
    private static string[] _invalidNamePool_match =
    {
        "UJ", "GM", "telveza", "letsvegas",
        "faggot", "pussy", "bitch", "retard", "asshole", "fag", "fucktard", "idiot",
        "dumbass", "douchbag", "douche", "dick", "ass", "asshat", "jerk", "fucker",
        "brainless", "prick", "penis", "cock", "dickhead", "vagina", "twat", "slut",
        "whore", "snatch", "cum", "semen", "vag", "Guest", "Fuck", "Suck", "shit",
        "cunt", "cocksucker", "motherfucker", "damn", "tits", "cooch", "poop", "crap",
        "hell", "dumb", "ugly", "gross", "bastard", "fugly", "prostitute", "homo", "queer",
        "hooker", "skank", "tramp", "pimp",  "bullshit", "bullshitting", "horseshit", "bullcrap", "douch", "bag",
        "boobs", "titties", "jugs","shithead", "moron","dipshit", "moronic", "silly", "slag", "stupid",
        "heck", "darn", "WTF", "WTH", "what","the" , "fuck", "what", "the",
        "hell", "what", "the", "heck", "mofo", "son", "of", "a", "bitch",
        "bad", "ass", "piece", "of", "shit", "turd", "piss", "pee", "poo",
        "wee", "butt", "urinate", "perv", "pervert", "rape", "rapist","tart", "hussy", "cocksucking", "dicksucking"
    };

    /// <summary>
    /// Used instead of the list above when isClub is true. It leaves out entries such as "hell",
    /// "ugly", "what" and "the", so "what now" is rejected normally but passes as a club name.
    /// </summary>
    private static string[] _invalidNamePool_match_club =
    {
        "UJ", "GM", "telveza", "letsvegas",
        "faggot", "pussy", "bitch", "retard", "asshole", "fag", "fucktard", "idiot",
        "dumbass", "douchbag", "douche", "dick", "ass", "asshat", "jerk", "fucker",
        "brainless", "prick", "penis", "cock", "dickhead", "vagina", "twat", "slut",
        "whore", "snatch", "cum", "semen", "vag", "Guest", "Fuck", "Suck", "shit",
        "cunt", "cocksucker", "motherfucker", "damn", "tits", "cooch", "poop", "crap",
        "dumb",  "gross", "bastard", "fugly", "prostitute", "homo", "queer",
        "hooker", "skank", "tramp", "pimp",  "bullshit", "bullshitting", "horseshit", "bullcrap", "douch",
        "boobs", "titties", "shithead", "moron","dipshit", "moronic", "silly", "slag", "stupid",
        "heck", "darn", "WTF", "WTH",  "fuck", "heck",
        "mofo",  "bitch", "ass", "piece",  "shit", "turd", "piss", "pee", "poo",
        "wee", "butt", "urinate", "perv", "pervert", "rape", "rapist","tart", "hussy", "cocksucking", "dicksucking"
    };

    /// <summary>
    /// Matched as substrings of the whole lowercased input, not per word, so an entry is caught
    /// even inside a longer word or a name without spaces.
    /// </summary>
    private static string[] _invalidNamePool_include =
    {
        "幹",
        "肏",
        "lanravio",
        "拉斯維加斯",
        "奧汀",
        "娛樂城",
        "儲值",
        "買",
        "賣",
        "遊戲點數"
    };

    /// <summary>
    /// These getters return the arrays themselves, so a caller that writes to an element changes
    /// the list for every later Validate call.
    /// </summary>
    public static string[] rndNamePool { get { return _rndNamePool; } }
    public static string[] invalidNamePool_match { get { return _invalidNamePool_match; } }
    public static string[] invalidNamePool_match_club { get { return _invalidNamePool_match_club; } }
    public static string[] invalidNamePool_include { get { return _invalidNamePool_include; } }

    /// <summary>
    /// The checks run in a fixed order, and the first failure decides the result: "4byteutf8",
    /// "2or3byteutf8", "empty", then the matched list entry as written in the list. For example,
    /// the input "guest" returns "Guest". Only the empty string means the name passed.
    /// </summary>
    public static string Validate(string input, bool isClub = false)
    {
        List<cs_emojiutf8_data_xml> tmpEmojiXmlList = new List<cs_emojiutf8_data_xml>();
        byte[] inputAsBytes = System.Text.Encoding.UTF8.GetBytes(input);
        // codePointFlag holds the byte length of the character being read, state counts how many
        // of its bytes have arrived, and b1 to b3 keep those bytes. The values 1 and 0 mean no
        // multi-byte character is open. Example for "é" (C3 A9): C3 sets length 2, state 1 and b1
        // C3; A9 sets b2 and state 2; the counts then match and the pair is recorded with b3 left
        // at 0.
        byte codePointFlag = 0x01;
        byte state = 0;
        byte b1 = 0;
        byte b2 = 0;
        byte b3 = 0;
        foreach(byte bt in inputAsBytes)
        {
            // This rejects before anything is recorded, so one four-byte character anywhere fails
            // the whole name.
            if((bt & codePointFlag4) == codePointFlag4)
            {
                return "4byteutf8";
            }

            // A character is recorded only when the next byte arrives and finds it complete, and
            // then the reader resets. ASCII bytes never get here, because they leave state at 0
            // against a length of 1.
            if(codePointFlag == state)
            {
                tmpEmojiXmlList.Add(new cs_emojiutf8_data_xml((byte)tmpEmojiXmlList.Count, codePointFlag, b1, b2, b3));
                codePointFlag = 0x01;
                state = 0;
                b1 = 0;
                b2 = 0;
                b3 = 0;
            }

            // The three-byte test must come first, since every three-byte lead also passes the
            // two-byte mask. A lead or ASCII byte that arrives before the open character is
            // complete overwrites it, so a cut-short character is never recorded.
            if((bt & codePointFlag3) == codePointFlag3)
            {
                codePointFlag = 0x03; state = 0x01; b1 = bt; b2 = 0x00; b3 = 0x00;
            }
            else if((bt & codePointFlag2) == codePointFlag2)
            {
                codePointFlag = 0x02; state = 0x01; b1 = bt; b2 = 0x00; b3 = 0x00;
            }
            else if(bt < 0x80)
            {
                codePointFlag = 0x01; state = 0x00; b1 = 0x00; b2 = 0x00; b3 = 0x00;
            }
            else
            {
                // Continuation bytes fill b2 and then b3. One that arrives with no open character,
                // such as right after an ASCII byte, is only logged, and the scan goes on.
                switch(state)
                {
                    case 0x01: b2 = bt; ++state; break;
                    case 0x02: b3 = bt; ++state; break;
                    default: Debug.LogError("utf8 parse error. step: " + state + " bt: " + bt); break;
                }
            }
        }

        // Inside the loop, no byte follows the last character to complete it, so it is recorded
        // here.
        if(codePointFlag == state)
        {
            tmpEmojiXmlList.Add(new cs_emojiutf8_data_xml((byte)tmpEmojiXmlList.Count, codePointFlag, b1, b2, b3));
        }

        int emojiCount = cs_xml_data.getInstance.getEmojiCount();

        // Each recorded character is compared with every emoji entry in table order, and the first
        // identical one rejects the name. A null entry ends the search for that character only;
        // the next character starts again from the first entry.
        for(int i = 0; i < tmpEmojiXmlList.Count; ++i)
        {
            for(int j = 0; j < emojiCount; ++j)
            {
                cs_emojiutf8_data_xml emojiXmlPiece = cs_xml_data.getInstance.getEmojiUtf8Data(j);
                if(emojiXmlPiece == null)
                {
                    Debug.LogWarning("emoji xml data is null");
                    break;
                }

                if(tmpEmojiXmlList[i].IsIdenticalTo(emojiXmlPiece))
                {
                    return "2or3byteutf8";
                }
            }
        }

        // Catches both the empty string and whitespace-only input, because trimming either one
        // gives an empty string.
        if(input.Trim().Equals(string.Empty)) { return "empty"; }

        // Consecutive delimiters give empty pieces: "Hi! you" becomes "Hi", "" and "you". Empty
        // pieces never equal a list entry.
        char[] delimiterChars = { ' ', '?', '!' };
        string[] userNameSplit = input.Split(delimiterChars);

        if(string.IsNullOrEmpty(input)) return "empty2";

        // The test uses the whole trimmed, lowercased input, not the pieces. The first entry in
        // list order found inside the input is returned.
        for(int i = 0; i < _invalidNamePool_include.Length; ++i)
        {
            for(int j = 0; j < userNameSplit.Length; ++j)
            {
                if(input.Trim().ToLower().Contains(_invalidNamePool_include[i].Trim().ToLower()))
                {
                    return _invalidNamePool_include[i];
                }
            }
        }

        string[] invalidNamePoolToUse;

        if(isClub)
            invalidNamePoolToUse = _invalidNamePool_match_club;
        else
            invalidNamePoolToUse = _invalidNamePool_match;

        // The outer loop walks the list, so the earliest list entry that equals any piece decides
        // the result. "hell Guest" returns "Guest", because "Guest" comes before "hell" in the
        // normal list.
        for(int i = 0; i < invalidNamePoolToUse.Length; ++i)
        {
            for(int j = 0; j < userNameSplit.Length; ++j)
            {
                if(userNameSplit[j].Trim().ToLower().Equals(invalidNamePoolToUse[i].Trim().ToLower()))
                {
                    return invalidNamePoolToUse[i];
                }
            }
        }

        return string.Empty;
    }
}
