/*
 * Draws numbers as bitmap digits by swapping sprites on a parent's child Images. Awake loads ten
 * digit sprites for each typeface from an asset bundle into typefaceManager. On first use,
 * SetTypeface builds two caches: one holds a parent's child Images, and the other holds a
 * typeface's sprites ordered by digit. It then writes one digit per child, least significant digit
 * first, and hides the unused children. Both caches last for the life of the component.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class TypeManager : MonoBehaviour
{
    /// <summary>
    /// Each entry holds ten sprites, each tagged with the digit parsed from its asset name.
    /// </summary>
    public List<Typeface> typefaceManager = new List<Typeface>();

    //数据池
    public Dictionary<Transform, Image[]> ImagePool = new Dictionary<Transform, Image[]>();
    public Dictionary<TypefaceName, Sprite[]> TypefacePool = new Dictionary<TypefaceName,Sprite[]>();
    void Awake()
    {
        LoadResources(TypefaceName.Score);
        LoadResources(TypefaceName.Star);
        LoadResources(TypefaceName.WingCountDown);
        LoadResources(TypefaceName.EnemyKillNum);
        LoadResources(TypefaceName.Rank);
    }
    /// <summary>
    /// 刷新位图字体
    /// </summary>
    /// <param name="name"></param>
    /// <param name="parent"></param>
    /// <param name="number"></param>
    /// <param name="limitNumLeng">限定显示长度</param>
    public void SetTypeface(TypefaceName name, Transform parent, int number,int limitNumLeng=0)
    {
        //数据池操作
        if (!ImagePool.ContainsKey(parent))
        {
            // The child list is copied once on the first call for this parent, so children added
            // later are never used.
            Image[] temp = new Image[parent.childCount];
            for (int i = 0; i < parent.childCount; i++)
            {
                temp[i] = parent.GetChild(i).GetComponent<Image>();
            }
            ImagePool.Add(parent, temp);
        }
        if (!TypefacePool.ContainsKey(name))
        {
            // The name must be one of the typefaces loaded in Awake for Find to return an entry.
            Typeface temp = typefaceManager.Find((p) => { return p.name == name; });
            Sprite[] arr = new Sprite[temp.sprite.Count];
            for (int i = 0; i < temp.sprite.Count; i++)
            {
                // Ordering by id makes the array index equal the digit, so the sprite with id 3
                // lands in arr[3].
                arr[i] = temp.sprite.Find((p) => { return p.id == i; }).sprite;
            }
            TypefacePool.Add(name, arr);
        }

        // Children beyond the digit count are reset to the zero sprite and hidden. For the number
        // 42, which has two digits, children 2 and above are hidden.
        for (int i = 0; i <= parent.childCount-1; i++)
        {
            if (i + 1 > number.ToString().Length)
            {
                Image image = CloseImage(parent, i);
                image.sprite = TypefacePool[name][0];
                image.gameObject.SetActive(false);
            }
        }

        char[] num = number.ToString().ToCharArray();
        // Walking the characters backwards sends the ones digit to child 0. For 42, '2' goes to
        // child 0 and '4' to child 1. The number must be non-negative and must have no more digits
        // than the parent has children.
        for (int i = num.Length - 1; i >= 0; i--)
        {
            GetImage(parent,num.Length-i-1).sprite =TypefacePool[name][int.Parse(num[i].ToString())];
        }
    }
    /// <summary>
    /// 获取数据池的图片
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="childID"></param>
    /// <returns></returns>
    Image GetImage(Transform trans, int childID)
    {
        // Reactivating here brings back children that an earlier call with a shorter number had
        // hidden.
        ImagePool[trans][childID].gameObject.SetActive(true);
        return ImagePool[trans][childID];
    }
    /// <summary>
    /// 获取 并 关闭数据池的图片
    /// </summary>
    /// <param name="trans"></param>
    /// <param name="childID"></param>
    /// <returns></returns>
    Image CloseImage(Transform trans, int childID)
    {
        // Only returns the cached Image; the caller does the deactivating.
        return ImagePool[trans][childID];
    }
    void LoadResources(TypefaceName name)
    {
        Sprite[] sprites = new Sprite[10];
        AssetBundle bundle;
        // The Windows editor reads the bundle from streaming assets, and every other platform uses
        // a path built on dataPath.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            bundle = AssetBundle.LoadFromFile(Application.streamingAssetsPath + "/TypeUIAB_WinEditor.assetbundle");
        }
        else
        {
            bundle = AssetBundle.LoadFromFile(Application.dataPath + "!assets/TypeUIAB.assetbundle");
        }
        for (int i = 0; i < 10; i++)
        {
            // Asset names are the typeface enum name, an underscore and the digit, for example
            // "Score_3".
            sprites[i] = bundle.LoadAsset<Sprite>(name + "_" + i);
        }
        // Unload(false) releases the bundle but keeps the loaded sprites, which lets the same
        // bundle file be opened again for the next typeface.
        bundle.Unload(false);

        Typeface temp = new Typeface();
        temp.name = name;
        temp.sprite = new List<TypeAttribute>();
        for (int i = 0; i < sprites.Length; i++)
        {
            TypeAttribute attribute = new TypeAttribute();
            // The digit is the text after the first underscore, so "WingCountDown_7" gives 7.
            attribute.id = int.Parse(sprites[i].name.Split('_')[1]);
            attribute.sprite = sprites[i];
            temp.sprite.Add(attribute);
        }
        typefaceManager.Add(temp);
    }
}
[System.Serializable]
public class Typeface
{
    public List<TypeAttribute> sprite;
    public TypefaceName name;
}
[System.Serializable]
public class TypeAttribute
{
    public Sprite sprite;
    public int id;
}
