using UnityEngine;
using System;
using System.IO;

//------------------------------------------------
/// <summary>
/// The player's profile: scores, shop tokens, settings and shop stock. Loaded when it wakes and
/// written to pm.dat in the data folder by mSaveData; callers save after the changes they want kept.
/// </summary>
public class clProfileManager : MonoBehaviour
{
    /// <summary>
    /// True when a saved profile was found on waking, false on a first launch.
    /// </summary>
    public bool pDataExists;

    // The last run's score, the best score, and the best before the last run.
    private int pScore;
    private int pBest;
    private int pPreviousBest;

    private int pShopTokens;
    private bool pTutorial;
    private int pLanguage;
    private bool pNoAds;
    private bool pHighQuality;
    private int pRate;

    /// <summary>
    /// Stock per clShopDefs category id (consumables 0, characters 1, coins 2) and product id.
    /// </summary>
    private int[][] pStock;

    // game data saving
    private string pFilePath;
    private const string cDATA_FILENAME = "pm.dat";
    private const int cDATA_VERSION = 1;

    //----------------------------------
    void Awake()
    {
        clGameRefs.pProfileManager = this;

        // First launch values, kept when no file is found: all counts 0, the tutorial plays on the
        // first Play, high quality is on, and only the pistol, the weapon every run starts with, is
        // owned. clGameData sets the language on a first launch.
        pTutorial = true;
        pHighQuality = true;
        pStock = new int[][] { new int[clShopDefs.cSHOP_DEF.pConsumables.pProducts.Length],
                               new int[clShopDefs.cSHOP_DEF.pCharacters.pProducts.Length],
                               new int[clShopDefs.cSHOP_DEF.pCoins.pProducts.Length] };
        pStock[clShopDefs.cSHOP_CATEGORY_CHARACTERS][clWeapon.cWEAPON_ID_PISTOL] = 1;

        pFilePath = clAuxFunctions.mGetApplicationSavePath() + cDATA_FILENAME;
        pDataExists = File.Exists(pFilePath);
        // As the mission system does, a first launch writes the fresh profile out straight away.
        if (pDataExists)
            mLoadData();
        else
            mSaveData();
    }

    //----------------------------------
    public int mGetPrefsLanguage()
    {
        return pLanguage;
    }

    //----------------------------------
    public void mSetPrefsLanguage(int aLanguage)
    {
        pLanguage = aLanguage;
    }

    //----------------------------------
    /// <summary>
    /// Records a finished run: the best so far becomes the previous best, and a higher score becomes
    /// the best.
    /// </summary>
    public void mSetScore(int aScore)
    {
        pPreviousBest = pBest;
        pScore = aScore;
        if (aScore > pBest)
            pBest = aScore;
    }

    //----------------------------------
    public long mGetScore()
    {
        return pScore;
    }

    //----------------------------------
    /// <summary>
    /// The best before the last run, the last run's score, the best, and whether the last run set a
    /// new best.
    /// </summary>
    public void mGetScore(ref int aPreviousBest, ref int aCurrent, ref int aBest, ref bool aNewBest)
    {
        aPreviousBest = pPreviousBest;
        aCurrent = pScore;
        aBest = pBest;
        aNewBest = pBest > pPreviousBest;
    }

    //----------------------------------
    public bool mGetTutorial()
    {
        return pTutorial;
    }

    //----------------------------------
    public void mSetTutorial(bool aTutorial)
    {
        pTutorial = aTutorial;
    }

    //----------------------------------
    public int mGetShopTokens()
    {
        return pShopTokens;
    }

    //----------------------------------
    public void mAddShopTokens(int aTokens)
    {
        pShopTokens += aTokens;
    }

    //----------------------------------
    public void mDecShopTokens(int aTokens)
    {
        pShopTokens -= aTokens;
    }

    //----------------------------------
    public void mSetNoAds()
    {
        pNoAds = true;
    }

    //----------------------------------
    public bool mGetHighQuality()
    {
        return pHighQuality;
    }

    //----------------------------------
    /// <summary>
    /// Saves at once: the options menu that sets it does not save.
    /// </summary>
    public void mSetHighQuality(bool aHighQuality)
    {
        pHighQuality = aHighQuality;
        mSaveData();
    }

    //----------------------------------
    /// <summary>
    /// Saves at once: the main menu that sets it does not save.
    /// </summary>
    public void mSetRate(int aRate)
    {
        pRate = aRate;
        mSaveData();
    }

    //----------------------------------
    public int mGetProductStock(int aCategory, int aID)
    {
        return pStock[aCategory][aID];
    }

    //----------------------------------
    public void mSetProductStock(int aCategory, int aID, int aStock)
    {
        pStock[aCategory][aID] = aStock;
    }

    //-----------------------------------------------------
    void mLoadData()
    {
        FileStream pStream = null;
        try
        {
            // Layout: see mSaveData; the reads follow its writes one for one.
            pStream = new FileStream(pFilePath, FileMode.Open);
            BinaryReader pReader = new BinaryReader(pStream);

            // version
            pReader.ReadInt32();

            pScore = pReader.ReadInt32();
            pBest = pReader.ReadInt32();
            pPreviousBest = pReader.ReadInt32();
            pShopTokens = pReader.ReadInt32();
            pTutorial = pReader.ReadBoolean();
            pLanguage = pReader.ReadInt32();
            pNoAds = pReader.ReadBoolean();
            pHighQuality = pReader.ReadBoolean();
            pRate = pReader.ReadInt32();

            for (int cat = 0; cat < pStock.Length; cat++)
                for (int ct = 0; ct < pStock[cat].Length; ct++)
                    pStock[cat][ct] = pReader.ReadInt32();

            pReader.Close();
            pStream.Close();
        }
        catch (Exception ex)
        {
            // A failed load is only logged; what was not read keeps its first launch value.
            Debug.Log("clProfileManager::mLoadData -> Exception: " + ex.ToString());
        }
        finally
        {
            if (pStream != null)
                pStream.Close();
        }
    }

    //-----------------------------------------------------
    public void mSaveData()
    {
        FileStream pStream = null;
        try
        {
            // Layout, little-endian as BinaryWriter writes it: Int32 version, Int32 score, Int32
            // best, Int32 previous best, Int32 tokens, bool tutorial, Int32 language, bool no-ads,
            // bool high quality, Int32 rate, then the Int32 stock of every product, category by
            // category (consumables, characters, coins) in product order.
            pStream = new FileStream(pFilePath, FileMode.Create);
            BinaryWriter pWriter = new BinaryWriter(pStream);

            pWriter.Write(cDATA_VERSION);

            pWriter.Write(pScore);
            pWriter.Write(pBest);
            pWriter.Write(pPreviousBest);
            pWriter.Write(pShopTokens);
            pWriter.Write(pTutorial);
            pWriter.Write(pLanguage);
            pWriter.Write(pNoAds);
            pWriter.Write(pHighQuality);
            pWriter.Write(pRate);

            for (int cat = 0; cat < pStock.Length; cat++)
                for (int ct = 0; ct < pStock[cat].Length; ct++)
                    pWriter.Write(pStock[cat][ct]);

            pWriter.Close();
            pStream.Close();
        }
        catch (Exception ex)
        {
            Debug.Log("clProfileManager::mSaveData -> Exception: " + ex.ToString());
        }
        finally
        {
            if (pStream != null)
                pStream.Close();
        }
    }
}
