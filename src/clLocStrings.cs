/*
 * Holds the game's on-screen text as static arrays with one array per message and one entry per
 * language. The arrays are parallel: entry i of every array belongs to cLST_COUNTRY[i], so each
 * array must keep its five slots in the order en, pt, br, fr, cn. Adding a language means
 * appending an entry to every array here, including the Vector3 array
 * cLVEC_SUB_MAIN_BTN_NO_ADS_TXT. Reading the new language's index from any array left shorter
 * would throw IndexOutOfRangeException.
 */
using UnityEngine;

/// <summary>
/// Although the class derives from MonoBehaviour, every member is static, so the text can be read
/// without any instance of it in a scene.
/// </summary>
public class clLocStrings : MonoBehaviour {
	
	//////////////////////////////////////////////////////
	// Countries
	public static string[] cLST_COUNTRY = new string[]
	{
		"en", "pt", "br", "fr", "cn"
	};
	
	/// <summary>
	/// Embedded \n characters split the text into lines, and each language breaks in its own
	/// places, so entries of one array can have different line counts; here en has two lines and pt
	/// has three.
	/// </summary>
	public static string[] cLST_NEWSFEED_TITLE = new string[]
	{
		"check out our\nother games",
		"experimenta\nos nossos\noutros jogos!",
		"experimente\nos nossos\noutros jogos!",
		"découvrez nos\nautres jeux",
		"看看我们的\n其他游戏"
	};
	
	public static string[] cLST_NEWSFEED_BTN_GET_NOW = new string[]
	{
		"get now!",
		"descarregar!",
		"download!",
		"télécharger !",
		"立即下载"
	};
	
	/// <summary>
	/// The pt and br slots stay separate even where their text is identical, as here, so both must
	/// still be filled when text changes.
	/// </summary>
	public static string[] cLST_NEWSFEED_BTN_LATER = new string[]
	{
		"later",
		"mais tarde",
		"mais tarde",
		"plus tard",
		"稍后"
	};
	
	// Share On
	public static string[] cLST_SHARE_ON_GAME_NAME = new string[]
	{
		" in #CubeRoll! Can You Beat Me?! @alvaro - http://cuberoll.example",
		" pontos no Across Infinity!",
		" pontos no Across Infinity!",
		" points dans Across Infinity !",
		" 分，在 Across Infinity 里！"
	};
	
	// Share On
	public static string[] cLST_SHARE_CAN_YOU_BEAT_MY_SCORE = new string[]
	{
		"I Just Scored  ",
		"Consegues bater o meu recorde? ",
		"Você consegue fazer mais pontos? ",
		"Pouvez-vous battre mon record ? ",
		"你能打破我的纪录吗？"
	};
	
	/////////////////////////////////////////////////////
	// Sub Options
	public static string[] cLST_SUB_OPTIONS_SETTINGS_TITLE = new string[]
	{
		"settings",
		"definições",
		"definições",
		"réglages",
		"设置"
	};
	
	public static string[] cLST_SUB_OPTIONS_BTN_SOUND = new string[]
	{
		"sound",
		"som",
		"som",
		"son",
		"音效"
	};
	
	/// <summary>
	/// Only the cn entry has no \n, so it renders on one line while the other languages take two.
	/// </summary>
	public static string[] cLST_SUB_OPTIONS_BTN_RESTORE_PURCHASES = new string[]
	{
		"restore\npurchases",
		"recuperar\ncompras",
		"recuperar\ncompras",
		"restaurer\nachats",
		"恢复购买"
	};
	
	public static string[] cLST_SUB_OPTIONS_BTN_RESET_TUTORIAL = new string[]
	{
		"reset\ntutorial",
		"repetir\ntutorial",
		"repetir\ntutorial",
		"recommencer\ntutoriel",
		"重置教程"
	};
	
	public static string[] cLST_SUB_OPTIONS_BTN_HD_FX = new string[]
	{
		"hd fx",
		"hd fx",
		"hd fx",
		"hd fx",
		"高清特效"
	};
	/////////////////////////////////////////////////////
	// Sub Shop
	public static string[] cLST_SUB_SHOP_TITLE = new string[]
	{
		"shop",
		"loja",
		"loja",
		"magasin",
		"商店"
	};
	
	
	/////////////////////////////////////////////////////
	// Sub Pause
	public static string[] cLST_SUB_PAUSE_TITLE = new string[]
	{
		"paused",
		"pausa",
		"pausado",
		"pause",
		"暂停"
	};
	
	/////////////////////////////////////////////////////
	// Sub GameOver
	public static string[] cLST_SUB_GAME_OVER_TITLE = new string[]
	{
		"game over",
		"game over",
		"game over",
		"game over",
		"游戏结束"
	};
    
    /// <summary>
    /// The cn entry carries different leading whitespace from the others, but only the characters
    /// inside the quotes form the string.
    /// </summary>
    public static string[] cLST_SUB_GAME_OVER_FREE = new string[]
	{
		"free",
		"grátis",
		"grátis",
		"gratuit",
		"免费"
	};
    
    public static string[] cLST_SUB_GAME_OVER_DESC_SCORE = new string[]
	{
		"score",
		"pontuação",
		"pontuação",
		"score",
        "分数"
	};
    
    /// <summary>
    /// pt and br differ here, so a change to one of them must not be copied to the other without
    /// checking.
    /// </summary>
    public static string[] cLST_SUB_GAME_OVER_DESC_BEST = new string[]
	{
		"best",
		"o teu melhor",
		"o seu melhor",
		"meilleur",
		"最佳战绩"
	};
	
	/////////////////////////////////////////////////////
	// Sub Main
	public static string[] cLST_SUB_MAIN_TAP_TO = new string[]
	{
		"tap to",
		"toca\npara",
		"toque\npara",
		"appuyez\npour",
        "轻触"
	};
    
    /// <summary>
    /// The cn entry breaks into two lines here, unlike most of its single-line entries in this
    /// file.
    /// </summary>
    public static string[] cLST_SUB_MAIN_BTN_NO_ADS = new string[]
	{
		"no\nads",
		"sem\nads",
		"sem\nads",
		"pas\npubs",
        "去除\n广告"
	};
    
    /// <summary>
    /// Holds one vector per language, parallel to the string arrays. All five hold the same value,
    /// yet each language keeps its own slot so that one can be changed without touching the rest.
    /// </summary>
    public static Vector3[] cLVEC_SUB_MAIN_BTN_NO_ADS_TXT = new Vector3[]
    {
        new Vector3(0.69f, 0.69f, 1f),
        new Vector3(0.69f, 0.69f, 1f),
        new Vector3(0.69f, 0.69f, 1f),
        new Vector3(0.69f, 0.69f, 1f),
        new Vector3(0.69f, 0.69f, 1f)
    };
    
    //////////////////////////////////
	// Sub Popup
	public static string[] cLST_POPUP_TITLE_TUTORIAL = new string[]
	{
		"tutorial",
		"tutorial",
		"tutorial",
		"tutoriel",
		"教程"
	};
	
	public static string[] cLST_POPUP_MSG_WILL_SHOW_NEXT_TIME_PLAY_GAME = new string[]
	{
		"the tutorial will\nshow next time\nyou play the game!",
		"o tutorial irá\naparecer na\npróxima vez\nque jogares!",
		"o tutorial irá\nsurgir na próxima vez\nque você jogar!",
		"le tutoriel va\ns'afficher à la\nprochaine partie !",
		"教程将在\n下次玩游戏时\n出现"
	};
	
	/// <summary>
	/// All five entries are identical, but the array still needs one per language so that the
	/// shared language index stays valid.
	/// </summary>
	public static string[] cLST_POPUP_BTN_OK = new string[]
	{
		"ok",
		"ok",
		"ok",
		"ok",
		"ok"
	};
	
	public static string[] cLST_POPUP_TITLE_PLEASE_WAIT = new string[]
	{
		"please wait",
		"espera por favor",
		"espere por favor",
		"patientez",
		"请稍候"
	};
	
	public static string[] cLST_POPUP_MSG_CONNECTING_TO_THE_STORE = new string[]
	{
		"connecting to\nthe store...",
		"ligando-se\nà loja...",
		"ligando-se \nà loja...",
		"connection\nau magasin...",
        "连接至\n商店中..."
	};
	
	
	public static string[] cLST_POPUP_TITLE_FREE_STARS = new string[]
	{
		"free orbs",
		"estrelas grátis",
		"estrelas grátis",
		"étoiles gratuites",
		"免费的星星"
	};
	
	public static string[] cLST_POPUP_MSG_PLEASE_WAIT = new string[]
	{
		"please wait...",
		"espera por favor",
		"espere por favor",
		"patientez",
		"请稍候"
	};
	
	
	public static string[] cLST_POPUP_TITLE_CONGRATULATIONS = new string[]
	{
		"Congratulations!",
		"Parabéns",
		"Parabéns",
		"Félicitation !",
		"恭喜！"
	};
	
	public static string[] cLST_POPUP_MSG_YOU_EARNED = new string[]
	{
		"you got",
		"recebeste",
		"recebeu",
		"vous avez gagné",
		"你得到"
	};
	
	public static string[] cLST_POPUP_TITLE_OOPS = new string[]
	{
		"oops!",
		"oops!",
		"oops!",
		"oops !",
		"oops!"
	};
	
	public static string[] cLST_POPUP_MSG_PLEASE_TRY_AGAIN_LATER = new string[]
	{
		"please try\nagain later...",
		"por favor\ntenta mais\ntarde...",
		"por favor\ntente mais\ntarde...",
		"merci de\nréessayer\nplus tard...",
        "一会儿再\n试试吧..."
	};
	
	public static string[] cLST_POPUP_TITLE_ERROR = new string[]
	{
		"error",
		"erro",
		"erro",
		"erreur",
		"错误"
	};
	
	public static string[] cLST_POPUP_MSG_TRANSACTION_FAILED = new string[]
	{
		"transaction\nfailed!",
		"a compra falhou!",
		"a compra falhou!",
		"transaction\néchouée !",
        "交易失败！"
	};
	
	public static string[] cLST_POPUP_TITLE_ALERT = new string[]
	{
		"alert",
		"alerta",
		"alerta",
		"alerte",
		"警告"
	};
	
	public static string[] cLST_POPUP_MSG_TRANSACTIONS_HAVE_BEEN_RESTORED = new string[]
	{
		"transactions \nrestored!",
		"as compras foram\nrecuperadas!",
		"as compras foram\nrecuperadas!",
		"transaction\nrestaurée !",
        "交易已恢复"
	};
	
	public static string[] cLST_POPUP_TITLE_NOT_ENOUGH_STARS = new string[]
	{
		"not enough orbs!",
		"estrelas\ninsuficientes!",
		"estrelas\ninsuficientes!",
		"pas assez\nd'étoiles !",
        "没有足够\n的星星！"
	};
	
	/// <summary>
	/// Longer wording gets more line breaks: fr splits into three lines where en uses two.
	/// </summary>
	public static string[] cLST_POPUP_MSG_COLLECT_SOME_MORE_START_TRY_AGAIN = new string[]
	{
		"collect some more orbs\nand try again!",
		"apanha mais estrelas\ne tenta novamente!",
		"pegue mais estrelas\ne tente novamente!",
		"collectez plus\nd'étoiles et\nréessayez !",
        "积攒更多的\n星星再试吧！"
	};

}
