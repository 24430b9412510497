/*
 * Runs one level of play: it loads the background and parallax layers for the current world and
 * chapter, builds the map, coin and card views, then each frame keeps the map centred on the
 * goddess and drives the map's gravity, status and coin checks. Keyboard input and the public
 * on-screen button callbacks meet in the same direction, action, pause and zoom handlers. The map
 * reports coins, items, snapshots and level endings through delegates wired in
 * initMapViewDelegates, and this controller animates the answers. Every screen-size change re-lays
 * out all views from one set of cached screen and canvas measurements. Scene changes go through a
 * single changingScene flag so only one transition starts.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;
using UnityEngine.Events;

public class PlayController : MonoBehaviour
{
    public GameObject background;
    public GameObject drop1;
    public GameObject drop2;
    public GameObject map;
    public GameObject coin;

    MapView mapView;
    DropView dropView1;
    DropView dropView2;
    View coinView;
    bool paused;

    public GameObject pauseButton;
    public GameObject leftButton;
    public GameObject rightButton;
    public GameObject actionButton;
    public GameObject winButton;
    public GameObject undoneButton;
    public GameObject trialButton;
    public GameObject levelText;
    public GameObject pausePanel;
    public GameObject coinCount;
    public GameObject xboxTips;

    /// <summary>
    /// True only while DirectionButtonDown updates the goddess's orientation; TapAction ignores
    /// taps during that window.
    /// </summary>
    bool changingGoddessSpriteDirection;

    Tween tween;
    Later later;
    Scaler scaler;

    // Sound
    public AudioClip buttonSound;

    /// <summary>
    /// Snapshots shown for entities outside the camera view; UpdateSnapshots re-lays them out every
    /// frame.
    /// </summary>
    List<Snapshot> snapshots = new List<Snapshot>();
    /// <summary>
    /// Collected items in pickup order; the list index is also the slot index that frameOfItemView
    /// positions them in.
    /// </summary>
    List<ItemView> itemViews = new List<ItemView>();
    /// <summary>
    /// A second screen tap within this many seconds of the first toggles the map zoom.
    /// </summary>
    float doubleClickMaxInterval = 0.4f;
    /// <summary>
    /// Real time of the last unpaired screen tap; t2 is the time of the current tap.
    /// </summary>
    float t1;
    float t2;
    bool mapZoomedOut = false;
    /// <summary>
    /// Set by Exit, Restart and tapWin so repeated presses cannot queue a second scene change.
    /// </summary>
    bool changingScene = false;
    float screenRatio = 1f;
    /// <summary>
    /// screenW, screenH, screenLng and screenSht are in world units from the main camera; the
    /// canvas fields below are in canvas units. The defaults hold only until ResetScreenAndCanvas
    /// first runs.
    /// </summary>
    float screenW = 100f;
    float screenH = 100f;
    float screenLng = 100f;
    float screenSht = 100f;
    float canvasW = 100f;
    float canvasH = 100f;
    float canvasSht = 100f;
    float btnSize = 100f;
    /// <summary>
    /// World size of one map area; the map is nAreaCol by nAreaRow of these.
    /// </summary>
    float areaSize = 10f;
    /// <summary>
    /// Map scale used when zoomed in, recomputed by ResetMap; it is also the factor that turns
    /// goddess map coordinates into the map offset.
    /// </summary>
    float mapZoomInScale = 1f;

    // Keyboard
    float keyHoldDuration = 0f;
    /// <summary>
    /// While Action is held, TapAction repeats each time the held time passes this many seconds, so
    /// a hold gives roughly five actions per second after the first.
    /// </summary>
    float keyHoldMax = 0.2f;

    void Start()
    {
        // initial interface
        Loading.Show(gameObject, 1f, 0.01f, 0.05f, true, delegate { });
        // Tween, Later and Scaler are added at runtime and back every animation and delayed call
        // below.
        tween = gameObject.AddComponent<Tween>();
        later = gameObject.AddComponent<Later>();
        scaler = gameObject.AddComponent<Scaler>();
        background.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("Sprites/Bg/bg" + (World.idx + 1));
        string lvlTxt = (World.idx + 1) + "-" + Chapter.idx;
        levelText.GetComponent<Text>().text = lvlTxt;
        pausePanel.transform.Find("Level Text").GetComponent<Text>().text = lvlTxt;
        // The views must exist before OnRectTransformDimensionsChange runs further down, because
        // its reset methods size the objects these init calls set up.
        initPausePanel();
        initWinButton();
        initDropViews();
        initMapView();
        initCoinView();
        initCard();
        // Called by hand so the first layout happens at once with real screen measurements instead
        // of waiting for a resize.
        OnRectTransformDimensionsChange();
        changingScene = false;
        initDirectionActionButtons();
        if(Platform.isXbox)
        {
            pauseButton.SetActive(false);
            xboxTips.GetComponent<Text>().text = Language.XboxPlayString;
        }
        else
        {
            xboxTips.SetActive(false);
        }
    }

    void initDirectionActionButtons()
    {
        // The on-screen left, right and action buttons stay only on mobile; other platforms use
        // the keys read in UpdateKeyboardEvents.
        if (!Platform.isMobile)
        {
            leftButton.SetActive(false);
            rightButton.SetActive(false);
            actionButton.SetActive(false);
        }
    }

    void initPausePanel()
    {
        // On the Platform.isXbox branch the pause panel shows an info text in place of its four
        // buttons.
        if(Platform.isXbox)
        {
            pausePanel.transform.Find("Exit Button").gameObject.SetActive(false);
            pausePanel.transform.Find("Restart Button").gameObject.SetActive(false);
            pausePanel.transform.Find("Resume Button").gameObject.SetActive(false);
            pausePanel.transform.Find("Sound Button").gameObject.SetActive(false);
            pausePanel.transform.Find("Xbox Pause Info").GetComponent<Text>().text = Language.XboxPauseString;
        }
        else
        {
            pausePanel.transform.Find("Xbox Pause Info").gameObject.SetActive(false);
            pausePanel.transform.Find("Exit Button").Find("Text").gameObject.GetComponent<Text>().text = Language.Exit;
            pausePanel.transform.Find("Restart Button").Find("Text").gameObject.GetComponent<Text>().text = Language.Restart;
            pausePanel.transform.Find("Resume Button").Find("Text").gameObject.GetComponent<Text>().text = Language.Resume;
            pausePanel.transform.Find("Sound Button").Find("Text").gameObject.GetComponent<Text>().text = Language.MusicSymbol;
            pausePanel.transform.Find("Sound Button").Find("Cross").gameObject.GetComponent<Text>().text = Language.MusicCross;
        }
    }


    void initWinButton()
    {
        winButton.transform.Find("Text").gameObject.GetComponent<Text>().text = Language.Win;
        winButton.transform.Find("Continue Text").gameObject.GetComponent<Text>().text = Language.TapToContinue;
    }

    void initDropViews()
    {
        Sprite dropSprite1 = Resources.Load<Sprite>("Sprites/World/" + World.Now().dropPrefix + "1");
        dropView1 = drop1.GetComponent<DropView>();
        dropView1.ResetSorting("Drop1", 0);
        dropView1.init(dropSprite1, 0.2f, 0.2f);

        Sprite dropSprite2 = Resources.Load<Sprite>("Sprites/World/" + World.Now().dropPrefix + "2");
        dropView2 = drop2.GetComponent<DropView>();
        dropView2.ResetSorting("Drop2", 0);
        dropView2.init(dropSprite2, 0.08f, 0.08f);

        // Runs before the first ResetScreenAndCanvas, so the drops are sized with the default
        // screenLng of 100 until OnRectTransformDimensionsChange resizes them.
        ResetDrops();
    }

    void initMapView()
    {
        mapView = map.GetComponent<MapView>();
        mapView.ResetSorting("Map", 0);
        initMapViewDelegates();
        // Map size in world units before scaling, e.g. 3 columns by 2 rows of areaSize 10 gives 30
        // by 20.
        float mapW = areaSize * Chapter.nAreaCol;
        float mapH = areaSize * Chapter.nAreaRow;
        map.GetComponent<MapView>().ResetSize(mapW, mapH);
        mapView.config(Chapter.areaDict);
        mapView.setInitialFrames();
    }

    void initCoinView()
    {
        // Layer 5 is Unity's built-in UI layer.
        coin.layer = 5;
        coinView = coin.GetComponent<View>();
        coinView.AddSpriteObject(Resources.Load<Sprite>("Sprites/Other/coin"));
        coinView.ResetSorting("Goddess", 0);
        // The coin icon starts invisible; addCoin shows it once the coin count is above zero.
        coinView.SetAlpha(0f);
    }

    void initCard()
    {
        GameObject panel = pausePanel.transform.Find("Card").gameObject;
        GameObject image = panel.transform.Find("Image").gameObject;
        GameObject text = panel.transform.Find("Text").gameObject;

        Card card = new Card();
        card.init(Chapter.Id, true, (World.idx + 1) + "-" + Chapter.idx);
        // A card without a picture hides the image and keeps only the text.
        if(card.picId == null)
        {
            image.SetActive(false);
        }
        else
        {
            image.GetComponent<Image>().sprite = Resources.Load<Sprite>("Sprites/Card/" + card.picId);
        }
        text.GetComponent<Text>().text = card.text;
    }

    /// <summary>
    /// The map calls back into these methods when the goddess picks up a coin or item, reaches the
    /// end, fails to finish, needs an item handed over or reveals off-screen entities.
    /// </summary>
    void initMapViewDelegates()
    {
        mapView.getCoinDelegate = GetCoin;
        mapView.endWithCardDelegate = endWithCard;
        mapView.undoneDelegate = Undone;
        mapView.getItemDelegate = GetItem;
        mapView.sendFirstItemDelegate = SendFirstItem;
        mapView.showSnapShotDelegate = ShowSnapShot;
    }

    void Update()
    {
        // Keys are read before the pause check so the pause panel's keys still work while play is
        // frozen.
        UpdateKeyboardEvents();
        if (paused) return;

        // Calculate the move distance of map & drops
        Vector3 goddessPosition = mapView.GoddessPositionInMap();
        // While zoomed out the map stays where ZoomMap's tween placed it instead of following the
        // goddess.
        if (!mapZoomedOut)
        {
            map.transform.position = GetMapPosition(goddessPosition);
        }
        setDropViews(goddessPosition);

        // The map's own per-frame checks run in this order; the snapshots are laid out last.
        mapView.checkGoddessStatus();
        mapView.updateCurAreaView();
        mapView.gravity();
        mapView.checkGoddessOrientationAndGravity();
        mapView.checkCoin();
        UpdateSnapshots();
    }

    void UpdateKeyboardEvents()
    {
        // The win button takes precedence, then the pause panel, and only otherwise do the play
        // keys act.
        if (winButton.activeSelf)
        {
            if (Key.Check(KeyType.Action))
            {
                tapWin();
            }
        }
        else if (pausePanel.activeSelf)
        {
            if (Key.Check(KeyType.Exit))
            {
                Exit();
            }
            if (Key.Check(KeyType.Restart))
            {
                Restart();
            }
            if (Key.Check(KeyType.Resume))
            {
                Resume();
            }
            if (Key.Check(KeyType.Sound))
            {
                ToggleSound();
            }
        }
        else
        {
            if (Key.Check(KeyType.Pause))
            {
                Pause();
            }
            if (Key.Check(KeyType.Left, KeyEvent.Down))
            {
                LeftButtonDown();
            }
            if (Key.Check(KeyType.Left, KeyEvent.Up))
            {
                LeftButtonUp();
            }
            if (Key.Check(KeyType.Right, KeyEvent.Down))
            {
                RightButtonDown();
            }
            if (Key.Check(KeyType.Right, KeyEvent.Up))
            {
                RightButtonUp();
            }
            // The first press acts at once and resets the hold timer, so the repeat from the Hold
            // branch starts a full keyHoldMax later.
            if (Key.Check(KeyType.Action, KeyEvent.Down))
            {
                keyHoldDuration = 0f;
                TapAction();
            }
            if (Key.Check(KeyType.Action, KeyEvent.Hold))
            {
                keyHoldDuration += Time.deltaTime;
                if (keyHoldDuration > keyHoldMax)
                {
                    TapAction();
                    keyHoldDuration = 0f;
                }
            }
            if (Key.Check(KeyType.Zoom, KeyEvent.Down))
            {
                ZoomMap();
            }
        }
    }

    void UpdateSnapshots()
    {
        foreach (Snapshot ss in snapshots)
        {
            UpdateSnapshot(ss);
        }
    }

    void UpdateSnapshot(Snapshot ss)
    {
        // Snapshots are a quarter of the short screen side in both directions; the long side's
        // fraction is shrunk to match. On a 17.78 by 10 screen rw becomes 0.25 * 10 / 17.78 ≈
        // 0.141 while rh stays 0.25.
        float rw = 0.25f; // relative width
        float rh = 0.25f; // relative height
        if (screenW > screenH)
        {
            rw = rh * screenH / screenW;
        }
        else
        {
            rh = rw * screenW / screenH;
        }
        // Snapshots sit side by side along the top, indexed by idx: for idx 1 on that screen x ≈
        // 0.169, y = 0.7, w ≈ 0.134 and h ≈ 0.238.
        ss.SetRect(rw * (ss.idx + 0.2f), 1f - rh * 1.2f, rw * 0.95f, rh * 0.95f);
        ss.SetPosition();
        ss.SetSize(20);
    }

    /// <summary>
    /// Moves the map opposite to the scaled goddess position so the goddess stays at world origin;
    /// with scale 4.5 and the goddess at (2, 1) the map goes to (-9, -4.5).
    /// </summary>
    Vector3 GetMapPosition(Vector3 goddessPosition)
    {
        return -1 * mapZoomInScale * goddessPosition;
    }

    /// <summary>
    /// Each drop layer moves by its own scrollingSpeed times the goddess position, so layers with
    /// different speeds give parallax; speed 0.2 with the goddess at (5, 0) gives an offset of (1,
    /// 0).
    /// </summary>
    void setDropViews(Vector3 gp)
    {
        float mr1 = dropView1.scrollingSpeed;
        float mr2 = dropView2.scrollingSpeed;
        dropView1.setImageViewContainerOffset(mr1 * gp.x, mr1 * gp.y);
        dropView2.setImageViewContainerOffset(mr2 * gp.x, mr2 * gp.y);
    }

    ///// Screen Size Change
    void OnRectTransformDimensionsChange()
    {
        // Must run first: every later reset reads the screen and canvas measurements it caches.
        ResetScreenAndCanvas();
        ResetBackground();
        ResetDrops();
        ResetMap();
        ResetCoinView();
        ResetItemViews();
        ResetCoinCount();
        ResetPauseButton();
        ResetLeftRightButton();
        ResetActionButton();
        ResetLevelText();
        ResetPausePanel();
        ResetWinButton();
        ResetUndoneButton();
        ResetTrialButton();
        UpdateSoundButton();
    }

    void ResetScreenAndCanvas()
    {
        // Without a main camera the previous measurements are kept.
        if(Camera.main == null) return;
        screenRatio = Screen.width * 1f / Screen.height;
        // With orthographic size 5 on a 1920 by 1080 screen, screenH is 10, screenRatio ≈ 1.778
        // and screenW ≈ 17.78.
        screenH = Camera.main.orthographicSize * 2f;
        screenW = screenH * screenRatio;
        screenLng = Mathf.Max(screenW, screenH);
        screenSht = Mathf.Min(screenW, screenH);
        RectTransform rt = gameObject.GetComponent<RectTransform>();
        canvasW = rt.rect.width;
        canvasH = rt.rect.height;
        canvasSht = Mathf.Min(canvasW, canvasH);
        // Buttons are a fifth of the canvas short side, e.g. 216 for a 1080 short side.
        btnSize = canvasSht * 0.2f;
    }

    void ResetBackground()
    {
        // The background is a square on the long side so it covers the screen in either
        // orientation.
        Size.Change2D(background, screenLng, screenLng);
    }

    void ResetDrops()
    {
        if (dropView1 == null || dropView2 == null) return;
        dropView1.ResetSize(screenLng, screenLng);
        dropView2.ResetSize(screenLng, screenLng);
    }

    void ResetMap()
    {
        if (map == null) return;
        // One map area fills 90% of the short screen side: screenSht 10 and areaSize 10 give scale
        // 0.9.
        mapZoomInScale = screenSht * 0.9f / areaSize;
        // While zoomed out the new scale is only stored; ZoomMap applies it on zooming back in.
        if (!mapZoomedOut)
        {
            map.transform.localScale = new Vector3(mapZoomInScale, mapZoomInScale, 1f);
        }
    }

    void ResetCoinView()
    {
        if (coinView == null)
            return;
        // With screenSht 10 the coin icon is 1 unit square at (screenW / 2 - 2, screenH / 2 - 1),
        // near the top-right corner.
        float size = screenSht * 0.1f;
        coinView.ResetFrame(screenW * 0.5f - size * 2f, screenH * 0.5f - size, size, size);
    }
    
    void ResetCoinCount()
    {
        Size.ChangeRect(coinCount, btnSize, btnSize);
    }

    void ResetPauseButton()
    {
        // Off mobile the pause button is shrunk to 80%.
        float r = (Platform.isMobile) ? 1f : 0.8f;
        Size.ChangeRect(pauseButton, btnSize * 1.5f * r, btnSize * r);
        pauseButton.transform.Find("Text").GetComponent<Text>().text = Language.PauseSymbol;
    }

    void ResetLeftRightButton()
    {
        Size.ChangeRect(leftButton, btnSize, btnSize);
        // Button size as a fraction of canvas width, e.g. 216 / 1920 = 0.1125, passed to
        // Size.ChangeRect for the right button.
        float btnSizeInRect = btnSize / canvasW;
        Size.ChangeRect(rightButton,
                        Size.V(btnSizeInRect, 0),
                        Size.V(btnSizeInRect, 0),
                        Size.V(btnSize, btnSize));
    }

    void ResetActionButton()
    {
        Size.ChangeRect(actionButton, btnSize, btnSize);
    }

    void ResetLevelText()
    {
        Size.ChangeRect(levelText, btnSize, btnSize * 0.3f);
    }

    void ResetPausePanel()
    {
        Size.ChangeRect(pausePanel, canvasSht * 0.9f, canvasSht * 0.9f);
        Text cardText = pausePanel.transform.Find("Card").Find("Text").gameObject.GetComponent<Text>();
        cardText.fontSize = (int)(canvasSht * 0.04f);
        // Chinese text gets a larger size and non-mobile platforms 90%: a 1080 short side gives 43
        // for English on mobile and 38 elsewhere.
        int fsize = (int)(canvasSht * (Language.isChinese ? 0.05f : 0.04f) * (Platform.isMobile ? 1f : 0.9f));
        if(Platform.isXbox)
        {
            Text xboxPauseText = pausePanel.transform.Find("Xbox Pause Info").GetComponent<Text>();
            xboxPauseText.fontSize = fsize;
        }
        else
        {
            Text exitText = pausePanel.transform.Find("Exit Button").Find("Text").GetComponent<Text>();
            exitText.fontSize = fsize;
            Text restartText = pausePanel.transform.Find("Restart Button").Find("Text").GetComponent<Text>();
            restartText.fontSize = fsize;
            Text resumeText = pausePanel.transform.Find("Resume Button").Find("Text").GetComponent<Text>();
            resumeText.fontSize = fsize;
            UpdateSoundButton();
        }
    }

    void ResetWinButton()
    {
        Size.ChangeRect(winButton, canvasSht * 0.8f, canvasSht * 0.8f);
    }

    void ResetUndoneButton()
    {
        Size.ChangeRect(undoneButton, canvasSht * 0.8f, canvasSht * 0.8f);
    }

    void ResetTrialButton()
    {
        Size.ChangeRect(trialButton, canvasSht * 0.8f, canvasSht * 0.8f);
        trialButton.transform.Find("Text").gameObject.GetComponent<Text>().text = Language.Trial;
    }

    void ResetItemViews()
    {
        // Slots only exist for views that are still in the list; null entries are skipped.
        if (itemViews.Count == 0) return;
        for (int i = 0; i < itemViews.Count; ++i)
        {
            if (itemViews[i] != null)
            {
                itemViews[i].ResetFrame(frameOfItemView(i));
            }
        }
    }

    Frame frameOfItemView(int idx)
    {
        // Item slots are 7% of the short screen side, spaced 1.5 sizes apart and starting one slot
        // left of centre: with screenSht 10, slot 0 is at x = -1.05, slot 1 at 0 and slot 2 at
        // 1.05, all at y = screenH / 2 - 0.98.
        float btnSize = screenSht * 0.07f;
        return new Frame((idx - 1) * btnSize * 1.5f, screenH * 0.5f - btnSize * 1.4f, btnSize, btnSize);
    }

    void end()
    {
        // After the final level play returns to the menu scene; otherwise the level advances and
        // PlayScene is loaded again through RestartScene.
        if (Level.isFinalLevel())
        {
            later.Run(0.5f, ChangeToMenuScene);
        }
        else
        {
            Level.nextLevel();
            Invoke("RestartScene", 0.5f);
        }
    }

    void endWithCard(Frame endEntityFrame)
    {
        // Controls are hidden and progress saved with the Card status before the win button
        // appears, so the chapter counts as finished even if the player leaves from the win
        // screen.
        willEnd();
        Progress.saveChapterStatus(World.idx, Chapter.idx, ChapterStatus.Card);
        later.Run(0.3f, delegate
        {
            Sound.PlayShua();
            // The win, undone and trial popups all grow from 1% to full size over 0.2 seconds.
            winButton.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
            winButton.SetActive(true);
            scaler.scale(winButton, 1.0f, 0.2f, delegate { });
        });
    }

    void Undone()
    {
        // Shows the undone popup briefly: it appears after 0.1 seconds and hides one second later.
        later.Run(0.1f, delegate
        {
            Sound.PlayShua();
            undoneButton.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
            undoneButton.SetActive(true);
            scaler.scale(undoneButton, 1.0f, 0.2f, delegate { });
            later.Run(1f, delegate
            {
                undoneButton.SetActive(false);
            });
        });
    }

    void ShowTrialButton()
    {
        // A popup already showing is not restarted, so repeated locked actions do not stack hide
        // timers.
        if (trialButton.activeSelf) return;
        trialButton.SetActive(true);
        Sound.PlayShua();
        trialButton.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
        scaler.scale(trialButton, 1.0f, 0.2f, delegate { });
        later.Run(2f, delegate
        {
            trialButton.SetActive(false);
        });
    }

    public void tapWin()
    {
        // tapWin, Exit and Restart share the changingScene guard, so only the first of them starts
        // a transition.
        if (changingScene)
            return;
        Sound.PlayButton();
        changingScene = true;
        end();
    }

    void willEnd()
    {
        // Finishing the first chapter of the first world records that the first play is done.
        if(World.idx == 0 && Chapter.idx == 1 && !FirstPlay.isDone)
        {
            FirstPlay.done();
        }
        pauseButton.SetActive(false);
        leftButton.SetActive(false);
        rightButton.SetActive(false);
        actionButton.SetActive(false);
        coinCount.SetActive(false);
        coinView.gameObject.SetActive(false);
    }

    void GetCoin(View entityView, Frame frame)
    {
        Sound.PlayShua();
        // Detaching the coin entity lets it fly in world space to the coin icon regardless of the
        // map's transform; it is destroyed and counted only when the tween ends.
        entityView.gameObject.transform.SetParent(null);
        tween.MoveView(entityView, coinView.X, coinView.Y, 0.2f, delegate
        {
            Destroy(entityView.gameObject);
            addCoin();
        });
    }

    private Frame ScreenToCanvas(Frame frame)
    {
        return new Frame(0, 0, 0, 0);
    }

    private Frame CanvasToScreen(Frame frame)
    {
        return new Frame(0, 0, 0, 0);
    }

    void addCoin()
    {
        Sound.PlayCoin();
        Coin.increase();
        // The icon and counter become visible as soon as the count is positive and are not hidden
        // again here.
        if(Coin.now > 0)
        {
            coinView.SetAlpha(1f);
            coinCount.SetActive(true);
        }
        coinCount.transform.Find("Text").GetComponent<Text>().text = Coin.now.ToString();
    }

    void GetItem(Item item, Frame frame)
    {
        Sound.PlayShua();
        // The item view is built inside the map to take the item's map frame, then detached, so
        // its size must be multiplied by the map's current scale to look the same outside it.
        GameObject go = new GameObject();
        ItemView itemView = go.AddComponent<ItemView>();
        go.name = "Item View";
        go.layer = 5;
        itemView.SetParent(mapView);
        itemView.ResetSorting("Goddess", 0);
        itemView.init(item, false);
        itemView.ResetFrame(frame);
        itemView.gameObject.transform.SetParent(null);
        float curMapScale = map.transform.localScale.x;
        itemView.ResetSize(frame.w * curMapScale, frame.h * curMapScale);
        itemViews.Add(itemView);
        // The new item flies to the slot matching its place at the end of the list.
        tween.ChangeView(itemView, frameOfItemView(itemViews.Count - 1), 0, 0.2f, delegate { });
    }

    /// <summary>
    /// Hands the oldest collected item back to the map: it is re-parented to the map, its size is
    /// divided by the map scale to undo the scaling GetItem applied, and it is tweened onto the
    /// target frame; completion runs only after it arrives and is destroyed.
    /// </summary>
    void SendFirstItem(Frame frame, UnityAction completion)
    {
        // With no items held, completion is never called.
        if (itemViews.Count == 0) return;
        Sound.PlayShua();
        ItemView itemView = itemViews[0];
        itemViews.RemoveAt(0);
        float curMapScale = map.transform.localScale.x;
        // Set parent to map
        Frame f = itemView.Frame;
        itemView.gameObject.transform.SetParent(map.transform);
        itemView.gameObject.transform.localScale = Vector3.one;
        itemView.ResetSize(f.w / curMapScale, f.h / curMapScale);
        Frame dstEntityFrame = new Frame(frame.cx, frame.cy, frame.w, frame.h);
        tween.ChangeView(itemView, dstEntityFrame, 0, 0.2f, delegate
        {
            Destroy(itemView.gameObject);
            completion();
        });

        // The remaining items slide forward one slot each so slot indices match list indices
        // again.
        if (itemViews.Count == 0) return;
        // Item views Move forward
        for (int i = 0; i < itemViews.Count; ++i)
        {
            ItemView iView = itemViews[i];
            Frame iViewFrame = frameOfItemView(i);
            tween.ChangeView(iView, iViewFrame, 0, 0.2f, delegate { });
        }
    }

    void ShowSnapShot(EntityView[] entityViews)
    {
        // Only the newest request's snapshots are kept; earlier ones are destroyed first.
        ClearSnapViews();
        // Test if is out of camera span
        int addCount = 0;
        int addIdx = 0;
        foreach (EntityView ev in entityViews)
        {
            Vector3 vp = Camera.main.WorldToViewportPoint(ev.gameObject.transform.position);
            // Viewport coordinates outside 0 to 1 mean the entity is off screen; only those
            // entities get a snapshot.
            if (vp.x < 0 || vp.x > 1 || vp.y < 0 || vp.y > 1)
            {
                ++addCount; // Need a snapshot
                GameObject go = new GameObject();
                Snapshot ss = go.AddComponent<Snapshot>();
                ss.stickedView = ev;
                // idx counts only the entities that were added, so snapshots fill the top row with
                // no gaps.
                ss.idx = addIdx;
                UpdateSnapshot(ss);
                snapshots.Add(ss);
                addIdx++;
                // Each snapshot hides itself after 2 seconds; it stays in the list until the next
                // ClearSnapViews.
                later.Run(2f, delegate
                {
                    ss.Hide();
                });
            }
        }
        if (addCount == 0)
        {
            ClearSnapViews();
        }
    }

    void ClearSnapViews()
    {
        foreach (Snapshot ss in snapshots)
        {
            Destroy(ss.gameObject);
        }
        snapshots.Clear();
    }

    #region ButtonCallback
    public void Exit()
    {
        if (changingScene)
            return;
        changingScene = true;
        Sound.PlayButton();
        Invoke("ChangeToLevelScene", 0.5f);
    }

    public void Restart()
    {
        if (changingScene)
            return;
        changingScene = true;
        Sound.PlayButton();
        Invoke("RestartScene", 0.5f);
    }

    public void Resume()
    {
        Sound.PlayButton();
        // Play stays frozen until the panel has finished shrinking, and only then is the panel
        // hidden.
        scaler.scale(pausePanel, 0.01f, 0.2f, delegate { pausePanel.SetActive(false); paused = false; });
    }

    public void ToggleSound()
    {
        Sound.Toggle();
        Sound.PlayButton();
        UpdateSoundButton();
    }

    void UpdateSoundButton()
    {
        // The cross over the music symbol is shown whenever the listener volume is 0.2 or below.
        pausePanel.transform.Find("Sound Button").transform.Find("Cross").GetComponent<Text>().text
            = (AudioListener.volume > 0.2f) ? "" : Language.MusicCross;
        if(Platform.isXbox)
        {
            pausePanel.transform.Find("Xbox Pause Info").GetComponent<Text>().text = Language.XboxPauseString;
        }
    }

    public void Pause()
    {
        // A second pause request while the panel is open does nothing.
        if (pausePanel.activeSelf) return;
        Sound.PlayButton();
        pausePanel.transform.localScale = new Vector3(0.01f, 0.01f, 1f);
        pausePanel.SetActive(true);
        // paused is set at once, so Update stops moving the map while the panel is still growing.
        paused = true;
        scaler.scale(pausePanel, 1.0f, 0.2f, delegate { });
    }

    public void LeftButtonDown()
    {
        DirectionButtonDown(GoddessOrientationEnum.left);
    }

    public void LeftButtonUp()
    {
        DirectionButtonUp(GoddessOrientationEnum.left);
    }

    public void RightButtonDown()
    {
        DirectionButtonDown(GoddessOrientationEnum.right);
    }
    public void RightButtonUp()
    {
        DirectionButtonUp(GoddessOrientationEnum.right);
    }

    /// <summary>
    /// Pressing toward a new direction marks the goddess as turning and waits 0.08 seconds before
    /// the direction counts as held; pressing the current direction waits only 0.01 seconds.
    /// </summary>
    void DirectionButtonDown(GoddessOrientationEnum ori)
    {
        if (Unplayable())
        {
            return;
        }
        float delay = 0.01f;
        if (GoddessOrientation.now != ori)
        {
            GoddessOrientation.isTurning = true;
            delay = 0.08f; // Turns around lag over 0.04 second
        }
        changingGoddessSpriteDirection = true;
        // The new orientation is applied at once and the map re-checks it while
        // changingGoddessSpriteDirection blocks TapAction.
        GoddessOrientation.now = ori;
        mapView.checkGoddessOrientationAndGravity();
        changingGoddessSpriteDirection = false;
        // The threshold sits between the two delays, so 0.08 goes to GoddessTurn and 0.01 to
        // ButtonDown.
        if (delay > 0.04)
            Invoke("GoddessTurn", delay);
        else
            Invoke("ButtonDown", delay);
    }

    void GoddessTurn()
    {
        // Releasing the button within the turn delay clears isTurning in DirectionButtonUp, so a
        // quick tap only turns the goddess without setting the direction as held.
        if (GoddessOrientation.isTurning)
        {
            // Direction button down
            GoddessStatus.directionBtnIsDown = true;
            GoddessOrientation.isTurning = false;
        }
    }

    void ButtonDown()
    {
        GoddessStatus.directionBtnIsDown = true;
    }

    void DirectionButtonUp(GoddessOrientationEnum ori)
    {
        if (Unplayable())
        {
            return;
        }
        // Releasing a direction the goddess no longer faces is ignored, so releasing left after
        // pressing right keeps right held.
        if (ori == GoddessOrientation.now)
        {
            GoddessStatus.directionBtnIsDown = false;
            GoddessOrientation.isTurning = false;
        }
    }

    bool Unplayable()
    {
        if (paused) return true;
        // Input is also ignored once the goddess has reached the end status.
        if (GoddessStatus.now == GoddessStatusEnum.end) return true;
        return false;
    }

    public void TapAction()
    {
        if (paused)
        {
            return;
        }
        if (changingGoddessSpriteDirection)
        {
            return;
        }
        // Outside the full game, levels that are not free show the trial popup instead of acting.
        if (!FullGame.on && !FullGame.CurLevelIsFree())
        {
            ShowTrialButton();
            return;
        }
        mapView.action();
    }

    public void TapScreenButton()
    {
        t2 = Time.realtimeSinceStartup;
        // Two taps less than 0.4 real seconds apart count as a double tap.
        if (t2 - t1 < doubleClickMaxInterval)
        {
            // Look from god's view
            ZoomMap();
            // Moving t1 far back keeps a third quick tap from pairing with the second one and
            // toggling the zoom again.
            t1 = -doubleClickMaxInterval * 2f;
        }
        else
        {
            t1 = t2;
        }
    }

    void ZoomMap()
    {
        // Zooming in tweens the map back to the goddess-centred position and scale; mapZoomedOut
        // stays true until the tween ends, so Update does not move the map mid-tween.
        if (mapZoomedOut)
        {
            Vector3 gpos = mapView.GoddessPositionInMap();
            Vector3 mpos = GetMapPosition(gpos);
            tween.ChangeView(mapView, mpos.x, mpos.y, mapView.W, mapView.H, mapZoomInScale, mapZoomInScale, 0f, 0.4f, delegate
            {
                mapZoomedOut = false;
            });
        }
        else
        {
            // Zooming out centres the whole map at 90% of the best fit: a 30 by 20 map on a 17.78
            // by 10 screen gives min(0.593, 0.5) * 0.9 = 0.45.
            mapZoomedOut = true;
            float fitScale = Mathf.Min(screenW / mapView.W, screenH / mapView.H) * 0.9f;
            tween.ChangeView(mapView, 0f, 0f, mapView.W, mapView.H, fitScale, fitScale, 0f, 0.4f, delegate { });
        }
    }

    void ChangeToLevelScene()
    {
        Loading.Show(gameObject, 0.01f, 1f, 0.05f, false, delegate
        {
            SceneManager.LoadScene("LevelScene");
        });
    }

    void RestartScene()
    {
        Level.Reset();
        // The background music object is looked up by name and may be absent, in which case no
        // music call is made.
        GameObject bgmObject = GameObject.Find("bgm");
        BgmController bgm = (bgmObject != null) ? bgmObject.GetComponent<BgmController>() : null;
        if (bgm != null) bgm.PlayMusic();
        Loading.Show(gameObject, 0.01f, 1f, 0.05f, false, delegate
        {
            // Reloading PlayScene starts a new controller, which reads World and Chapter again in
            // Start.
            SceneManager.LoadScene("PlayScene");
        });
    }

    void ChangeToMenuScene()
    {
        Loading.Show(gameObject, 0.01f, 1f, 0.05f, false, delegate
        {
            SceneManager.LoadScene("MenuScene");
        });
    }
    #endregion
}
