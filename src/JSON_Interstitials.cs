/*
 * Downloads a JSON ad list, makes one clickable button per "interstitial" entry, and scrolls the
 * button strip by itself. Awake starts load. The first time, load fetches the JSON from url; after
 * that it reuses the text saved in the static JsonContent. loadImages then gets each image from
 * persistent storage, or downloads it and saves it as a JPG. It adds each sprite to
 * imageContainer.instance.interstitials and gives its button the entry's link. The static
 * initializedInterstitials flag is set after the last entry; it makes later loads skip the
 * download and lets Update start scrolling.
 */
using UnityEngine;
using System.Collections;
using LitJson;
using System.Collections.Generic;
using UnityEngine.UI;
using System.IO; 
public class JSON_Interstitials : MonoBehaviour {
    /// <summary>
    /// Static, so the downloaded text outlives this component and later instances can reuse it.
    /// </summary>
    private static string JsonContent=string.Empty;
   
    public string url ="https://ads.example/local_ads.json";
    public GameObject cg;
    public Transform parentInterstitial;
       public UnityEngine.UI.Button prefabInterstitialButton;

	 public List <parseAds> someAdsClass;
           
    [Space(10)]    
    public Scrollbar horizontalScrollbar2;
    public Scrollbar verticalScrollbar2;
    [Space(10)]
    public float count;
    [Space(10)]
    public static bool initializedInterstitials = false;
    void Awake()
    {
        StartCoroutine(load());
    }
    // Use this for initialization
    void Start()
    {
       
        
    }
    // Update is called once per frame
    void Update()
    {
        scroll();
        
    }
    IEnumerator load()
    {
        if (initializedInterstitials==false)
        {
            WWW www = new WWW(url);
            
            // Waits for the request to finish; on error the flag stays false, so the next load
            // tries the download again.
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                
                Debug.Log(string.Empty+www.text);
                JsonContent = www.text;
                StartCoroutine(loadImages(www.text));
            }
            else
                Debug.Log("ERROR: " + www.error);
        }
        else
        {
            // Only reached once a full pass has finished, so JsonContent holds the text that was
            // parsed successfully.
            StartCoroutine(loadImages(JsonContent));
        }
       
    }

    public void action(string url)
    {
        print(url);
        Application.OpenURL(url);
    }
    private void scroll()
    {
        if (initializedInterstitials == true)
        {
            // Adds 0.0005 each frame and wraps to 0 past 0.99. At 60 fps one pass takes about 1980
            // frames, roughly 33 seconds.
            if (horizontalScrollbar2.value < 0.99)
            {

                horizontalScrollbar2.value = horizontalScrollbar2.value + 0.0005f;

            }
            else
                horizontalScrollbar2.value = 0;
        }
    }
    IEnumerator loadImages(string jsonString)
    {
        JsonData jsonvale = JsonMapper.ToObject(jsonString);
        count = jsonvale["interstitial"].Count;
        {
            for (int i = 0; i < jsonvale["interstitial"].Count; i++)
            {
                parseAds parseads = new parseAds();
                

                Debug.Log(Time.deltaTime);
                // A sprite is built only while the container holds fewer than count sprites or
                // slot i is null. Otherwise the sprite already stored at index i is reused.
                if (imageContainer.instance.interstitials.Count <count || imageContainer.instance.interstitials[i]==null)
                {
                 
                    
                   
                    parseads.link =  jsonvale["interstitial"][i]["link"].ToString();
                    // A null path means the image is downloaded but not written to disk.
                    string cachePath = CachePath(jsonvale["interstitial"][i]["filename"].ToString());
                    if (cachePath != null && File.Exists(cachePath))
                    {
                        print("Loading from the device" + Application.persistentDataPath);

                        byte[] byteArray = File.ReadAllBytes (cachePath);
                        // The 8x8 size is only a starting size; LoadImage resizes the texture to
                        // the stored image.
                        parseads.image= new Texture2D(8, 8);
                        parseads.image.LoadImage(byteArray);
                               
                                           
                    }
                   else
                    {
                        WWW www = new WWW(jsonvale["interstitial"][i]["image"].ToString());
                        yield return www;
                        parseads.image = www.texture;
                        print("Interstitial Downloading from the web");
                        parseads.image = www.texture;

                        byte[] bytes = parseads.image.EncodeToJPG();
                        if (cachePath != null)
                            File.WriteAllBytes(cachePath, bytes);
                    }
                    // Uses the whole texture with the pivot at its bottom-left corner. Sprites are
                    // appended, so index i matches entry i only while the list fills in order.
                    imageContainer.instance.interstitials.Add(Sprite.Create(parseads.image, new Rect(0f, 0f, parseads.image.width, parseads.image.height), new Vector2(0f, 0f)));
                    Debug.Log("Image Containder has reached"+imageContainer.instance.interstitials.Count);

                }
                parseads.link =  jsonvale["interstitial"][i]["link"].ToString();
                GameObject TempButton = (GameObject)Instantiate(prefabInterstitialButton.gameObject, parentInterstitial);
                  
                        
                parseads.assingedButton = TempButton.GetComponent<Button>();

               
                parseads.assingedButton.image.sprite = imageContainer.instance.interstitials[i];
              
                parseads.assingedButton.GetComponentInChildren<Text>().text = string.Empty;
                // parseads is declared inside the loop, so each listener captures its own link.
                parseads.assingedButton.onClick.AddListener(() => { action(parseads.link);
                });
               
                
                someAdsClass.Add(parseads);
                // The flag is set only after the final entry, so a coroutine that stops partway
                // leaves it false.
                if (i == jsonvale["interstitial"].Count - 1)
                {
                    initializedInterstitials = true;
                    print("Initialized.");

                }
            }
        }

    }
    public void onCross()
    {
    }

    /// <summary>
    /// Joins persistentDataPath and filename with no separator, then accepts the result only if it
    /// stays inside that directory. With base "/data": "/a.jpg" gives "/data/a.jpg", which is
    /// returned. "a.jpg" gives "/dataa.jpg" and "/../x" gives "/x", and both return null.
    /// </summary>
    private static string CachePath(string filename)
    {
        try
        {
            string baseDir = Path.GetFullPath(Application.persistentDataPath);
            string prefix = baseDir.EndsWith(Path.DirectorySeparatorChar.ToString()) ? baseDir : baseDir + Path.DirectorySeparatorChar;
            string full = Path.GetFullPath(Application.persistentDataPath + filename);
            return full.StartsWith(prefix, System.StringComparison.Ordinal) ? full : null;
        }
        catch (System.ArgumentException)
        {
            // Invalid path characters make GetFullPath throw; the caller treats that as no cache.
            return null;
        }
    }

}
