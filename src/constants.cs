/*
 * Holds values the game shares as statics: the current quiz, anagram, spelling and match rows,
 * fixed colours, English text arrays and the database file name. Most lookups map a game-type
 * button name such as BtnTwister to a number, title or score by exact string comparison; an
 * unrecognised value usually prints a message and returns a fallback instead of throwing. Several
 * of them first call HelperData.data.Load() and read strNowGameTypeSaved, so they follow whatever
 * game type was last saved. Awake keeps one live Constants in the static constants field.
 */
using UnityEngine;

public class Constants : MonoBehaviour
{
    /// <summary>
    /// Set by the first Constants to run Awake; being static, it is reachable without a scene
    /// reference.
    /// </summary>
    public static Constants constants;
    /// <summary>
    /// The rows currently in play. They are static, so whatever one script assigns here is what
    /// every later reader sees.
    /// </summary>
    public static TB_Quiz nowQuiz;
    public static TB_Anagram nowAnag;
    public static TB_Spelling nowSpelling;
    public static TB_Match nowMatch;

    /// <summary>
    /// All opaque (alpha 255). They are static but not readonly, so any script can reassign them
    /// for every reader.
    /// </summary>
    public static Color32 ColorGray = new Color32(206, 211, 211, 255);
    public static Color32 ColorGreen = new Color32(18, 193, 143, 255);//12C18F
    public static Color32 ColorRed = new Color32(217, 0, 0, 255);
    public static Color32 ColorWhite = new Color32(255, 255, 255, 255);
    public static Color32 ColorBlack = new Color32(0, 0, 0, 255);



    /// <summary>
    /// Awake runs before Start, so the first instance is registered early. A second Constants
    /// destroys its whole GameObject, not only this component.
    /// </summary>
    private void Awake()
    {
        //If not, set instance to this


        if (constants == null)
            constants = this;

        //If instance already exists and it's not this:
        else if (constants != this)
            //Then destroy this. This enforces our singleton pattern, meaning there can only ever be one instance of Constants.
            Destroy(gameObject);

    }
    void Start()
    {

    }

    /// <summary>
    /// Index 0 holds the heading and index 1 the paragraph; solarSystem returns this array.
    /// </summary>
    static string[] arraySolarSystemEnglish = new string[]{
         "Solar System",
         "Our solar system consists of an average star we call the Sun, the planets Mercury, Venus, Earth, Mars, Jupiter, Saturn, Uranus, Neptune, and Pluto. It includes: the satellites of the planets; numerous comets, asteroids, and meteoroids; and the interplanetary medium.",
    };

    /// <summary>
    /// Twelve entries, the same count as arrayObjNameEnglish's partner array below, so an index
    /// valid in one is valid in the other; keep their lengths equal.
    /// </summary>
    static string[] arrayObjNameEnglish = new string[]{
         "Robin My Love",
         "Jordan Sample",
         "I love you",
         "earth",
         "mars",
         "jupiter",
         "saturn",
         "uranus",
         "neptune",
         "pluto",
         "Moon",
         "Comet"
    };

    static string[] arrayObjDescriptionEnglish = new string[]{
        "The Sun is the star at the center of the Solar System. It is a nearly perfect sphere of hot plasma. It is by far the most important source of energy for life on Earth. Its diameter is about 109 times that of Earth",
        "Mercury has rocky ground- Mercury is the closest planet to the sun and the smallest one. It is a rocky planet without any air. With the sun so close by, it is very hot there.",
        "Venus is filled with clouds- here is beautiful venus with its yellow glow. Covered with clouds that trap the sun’s rays. Venus is like a desert, hot and dry every day.",
        "Earth has trees, water, and land – The bright blue earth, the place we call our home. Earth is filled with water, food, animals and air. It’s the perfect world for all of us to share",
        "Mars has mountain ranges that rise very high – you can tell this one is Mars because its red. It has not one but two moons that orbit in its sky.",
          "Jupiter has large swirling storms! – Jupiter is really large! It is the biggest planet and rotates very fast. With one great red spot, Jupiter is made of gas!",
          "Saturn has glowing rings- here is Saturn with all its pretty rings. The ring circle Saturn and reflect sunlight. They are made of icy rocks that glow nice and bright",
         "Uranus Is full of greenish blue gas! – Uranus is made of gas like Jupiter. The planet and its rings look like one big blur.",
          "Neptune has a great dark spot – Neptune is cold, cloudy, and blue. If you were that far from the sun, you would be cold too!",
          "Pluto is very, very cold. Pluto is a dwarf planet. A dwarf planet travels around, or orbits, the sun just like other planets. But it is much smaller.",
           "The Moon is Earth's only permanent natural satellite. It is the fifth-largest natural satellite in the Solar System. Moon is just about a quarter of Earth’s diameter",
    "A comet is an icy small Solar System body that, when passing close to the Sun, heats up and begins to outgas, displaying a visible atmosphere or coma, and sometimes also a tail.",
    };

    /// <summary>
    /// Only "english" is recognised, and any other value still gets the English array. The shared
    /// static array itself is returned, so writing into it changes it for every caller.
    /// </summary>
    public static string[] ObjName(string strLanguage)
    {
        if (strLanguage == "english")
        {
            return arrayObjNameEnglish;
        }

        print("Incorrect intelligence level.");

        return arrayObjNameEnglish;
    }

    public static string[] ObjDescription(string strLanguage)
    {
        // Logs the requested language on every call, before the lookup.
        Debug.Log("Word names: " + strLanguage);

        if (strLanguage == "english")
        {
            return arrayObjDescriptionEnglish;
        }

        print("Incorrect intelligence level.");

        return arrayObjDescriptionEnglish;
    }
    /// <summary>
    /// DataService resolves this name under Application.persistentDataPath and, on first use,
    /// copies the bundled file of the same name there.
    /// </summary>
    public static string DbName()
    {
        return "mainDatabase1.db" ;
    }

    /// <summary>
    /// Same fallback as ObjName: any input gets the two-entry English array, with a printed message
    /// for non-English input.
    /// </summary>
    public static string[] solarSystem(string strLanguage)
    {
        Debug.Log("Word names: " + strLanguage);

        if (strLanguage == "english")
        {
            return arraySolarSystemEnglish;
        }

        else 
        {
            print("Incorrect intelligence level.");
        }
        return arraySolarSystemEnglish;
        
    }

    /// <summary>
    /// Maps a language name to a short code, so "german" gives "de". "english" and any unrecognised
    /// name both give an empty string, the latter after a printed message. Matching is
    /// case-sensitive, so "German" is unrecognised.
    /// </summary>
    public static string LanguageAudioSet(string strLanguage)
    {

        if (strLanguage == "english")
        {
             return "";   
        }
        else if (strLanguage == "italian")
        {
            return "it";
        }
        else if (strLanguage == "spanish")
        {
            return "es";
        }
        else if (strLanguage == "german")
        {
            return "de";
        }
        else if (strLanguage == "french")
        {
            return "fr";
        }
        else if (strLanguage == "japanese")
        {
            return "jp";
        }
        

        print("Incorrect intelligence level.");
        return "";

    }
    /// <summary>
    /// Joins the digits of text in order and parses them: "Level12" gives 12 and "a1b2" also gives
    /// 12. Text with no digits leaves iLevel empty and int.Parse throws FormatException; too many
    /// digits throw OverflowException; null text throws at text.Length.
    /// </summary>
    public int RemoveText(string text)
    {
        string value = "";
        string iLevel = "";
        for (int i = 0; i < text.Length; i++)
        {
            if (text[i] < '0' || text[i] > '9')
            {
                value += text[i];
            }
            else
            {
                iLevel += text[i];
            }
        }
        return int.Parse(iLevel);
    }

    /// <summary>
    /// BtnAmuser and BtnAmuserPhoto share 2, and an unrecognised name returns 1, the same as
    /// BtnTeaser. These are the codes FixedScoreForQuestion takes, so BtnMatch gives 4, which gives
    /// 20 points.
    /// </summary>
    public static int intGameType(string strGameType)
    {
        
        if (strGameType == "BtnMatch")
        {
            return 4;
        }
        else if (strGameType == "BtnTwister")
        {
            return 3;
        }
        else if (strGameType == "BtnAmuser")
        {
            return 2;
        }
        else if (strGameType == "BtnAmuserPhoto")
        {
            return 2;
        }
        else if (strGameType == "BtnTeaser")
        {
            return 1;
        }

        print("Incorrect intelligence  for Game Type Int");
        return 1;
    }

    /// <summary>
    /// Reloads the saved data on each call, then turns the saved button name into a game type
    /// string that DataService.ScoreTable accepts, so BtnAmuserPhoto gives "AmuserPhoto". Anything
    /// else gives "Match".
    /// </summary>
    public static string strNowGameType()
    {
        HelperData.data.Load();

        if (HelperData.data.strNowGameTypeSaved == "BtnMatch")
        {
            return "Match";
        }
        else if (HelperData.data.strNowGameTypeSaved == "BtnTwister")
        {
            return "Twister";
        }
        else if (HelperData.data.strNowGameTypeSaved == "BtnAmuser")
        {
            return "Amuser";
        }
        else if (HelperData.data.strNowGameTypeSaved == "BtnAmuserPhoto")
        {
            return "AmuserPhoto";
        }
        else if (HelperData.data.strNowGameTypeSaved == "BtnTeaser")
        {
            return "Teaser";
        }

        print("Incorrect intelligence  for Game Type Int");
        return "Match";
    }

    /// <summary>
    /// Takes the button name as an argument instead of reading the saved one. BtnMatch gives 6; an
    /// unknown name gives 1.
    /// </summary>
    public static int intNumberOfQuestions(string StrGameType)
    {
        if (StrGameType == "BtnMatch")
        {
            return 6; 
        }
        else if (StrGameType == "BtnTwister")
        {
            return 4; 
        }
        else if (StrGameType == "BtnAmuser")
        {
            return 2; 
        }
        else if (StrGameType == "BtnAmuserPhoto")
        {
            return 2; 
        }
        else if (StrGameType == "BtnTeaser")
        {
            return 4; 
        }

        print("Incorrect intelligence  for Game Type Int");
        return  1;
    }
    
    /// <summary>
    /// Every recognised saved type gives 300; only an unrecognised one gives 1.
    /// </summary>
    public static int intUnlockScore()
    {
       HelperData.data.Load();

        if (HelperData.data.strNowGameTypeSaved == "BtnMatch")
        {
            return 300; 
        }
        else if (HelperData.data.strNowGameTypeSaved == "BtnTwister")
        {
            return 300; 
        }
        else if (HelperData.data.strNowGameTypeSaved == "BtnAmuser")
        {
            return 300; 
        }
        else if (HelperData.data.strNowGameTypeSaved == "BtnAmuserPhoto")
        {
            return 300; 
        }
        else if (HelperData.data.strNowGameTypeSaved == "BtnTeaser")
        {
            return 300; 
        }

        print("Incorrect intelligence  for Game Type Int");
        return 1;
    }

    /// <summary>
    /// An empty name means the saved game type is used; any other name is matched directly.
    /// BtnMatch and BtnTwister give the same title. If nothing matches, including an empty name
    /// with an unrecognised saved type, it prints a message and returns an empty string.
    /// </summary>
    public static string GameName(string name)
    {
        if (name == "")
        {
            HelperData.data.Load();

            if (HelperData.data.strNowGameTypeSaved == "BtnMatch")
            {
                return "Medical Spelling";
            }
            else if (HelperData.data.strNowGameTypeSaved == "BtnTwister")
            {
                return "Medical Spelling";
            }
            else if (HelperData.data.strNowGameTypeSaved == "BtnAmuser")
            {
                return "Medical Anagram";
            }
            else if (HelperData.data.strNowGameTypeSaved == "BtnAmuserPhoto")
            {
                return "Medical Picture Quiz";
            }
            else if (HelperData.data.strNowGameTypeSaved == "BtnTeaser")
            {
                return "Medical Terminology Quiz";
            }
            
        }
        else{
            if (name == "BtnMatch")
            {
                return "Medical Spelling"; 
            }
            else if (name == "BtnTwister")
            {
                return "Medical Spelling"; 
            }
            else if (name == "BtnAmuser")
            {
                return "Medical Anagram"; 
            }
            else if (name == "BtnAmuserPhoto")
            {
                return "Medical Picture Quiz"; 
            }
            else if (name == "BtnTeaser")
            {
                return "Medical Quiz"; 
            }
        }
        print("Incorrect intelligence  for Game Type Int");
        return "";
    }

    /// <summary>
    /// Points per question for a code from intGameType: 4 gives 20, 1 gives 100, 2 gives 166, 3
    /// gives 100, and anything else 50. The argument is printed on every call.
    /// </summary>
    public static int FixedScoreForQuestion(int intGameType)
    {

        print("FixedScoreForQuestion.: "+intGameType);
        if (intGameType == 4)
        { //Match
            return 20;
        }
        else if (intGameType == 1)
        { //Teaser
            return 100;
        }
        else if (intGameType == 2)
        { //Amuser
            return 166;
        }
        else if (intGameType == 3)
        { //Twister
            return 100;
        }
        print("Incorrect intelligence level.");
        return 50;
    }

    public static string strTwisterTitle(int intLevel)
    {
        // Levels 1 to 16 each have a prompt, several of them repeated. Any other level, including
        // 0 or a negative one, returns a single space rather than an empty string.
        switch (intLevel)
        {
            case 1:
                return "Select the largest number";
            case 2:
                return "Select the correct spelling";
            case 3:
                return "Select the card that has a vowel";
            case 4:
                return "Select the lowest number";
            case 5:
                return "Select the correct spelling";
            case 6:
                return "Select the card that has a vowel";
            case 7:
                return "Select the prime number";
            case 8:
                return "Select the largest number";
            case 9:
                return "Select the correct spelling";
            case 10:
                return "Select the prime number";
            case 11:
                return "Select the card that has a vowel";
            case 12:
                return "Select the even number";
            case 13:
                return "Select the correct spelling";
            case 14:
                return "Select the odd number";
            case 15:
                return "Select the prime number";
            case 16:
                return "Select the even number";
            default:
                return " ";
        }
    }
        
    /// <summary>
    /// Returns text keyed by urlType. "appstore" and "website" give the same web address.
    /// "sharemsg" gives the share text, a blank line and that address. "appstorelink" gives a
    /// market: store URI. Any unrecognised key gives the fallback title, and unlike the other
    /// lookups it prints no message.
    /// </summary>
    public static string RateAppURL(string urlType){

        if (urlType == "appstore"){
            return "http://app-publisher.example/link-medical-terminology/";
        }else if (urlType == "website"){
            return "http://app-publisher.example/link-medical-terminology/";
        }else if (urlType == "shareheading"){
            return "Download Medical Terminology";
        }else if (urlType == "sharemsg"){
            string appStoreLink = "http://app-publisher.example/link-medical-terminology/";
           
            return "An awesome medical quiz app to test your knowledge. \nCheers!\n\n"+appStoreLink;
        }
        else if (urlType == "appstorelink")
        {
            return "market://details?id=example.publisher.Terminology";
        }

        return "Medical Terminology Quiz Game";
    }
}
