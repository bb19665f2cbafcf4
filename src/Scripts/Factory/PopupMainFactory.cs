/*
 * Creates UI objects on demand by loading named prefabs from a Resources folder and instantiating
 * a fresh copy per call. Each method fixes or derives a prefab name, appends it to the shared
 * prePath (sometimes with an "Ending/", "Terror/" or "Tutorial/" subfolder), instantiates the
 * asset and renames the instance. Nothing is cached, reused or destroyed here, so each returned
 * object belongs to the caller, and no call depends on another having run first. Most methods
 * place the copy at world position (1,1,1) with identity rotation; the effect methods at the end
 * keep the prefab's own transform instead.
 */
using UnityEngine;

public class PopupMainFactory : MonoBehaviour {

    /// <summary>
    /// Root path relative to a Resources folder, shared by every load in this class; it must end
    /// with a slash because names are appended directly, giving for example
    /// "Prefabs/UI/MessageDialog".
    /// </summary>
    private string prePath = "Prefabs/UI/";

    /*
     * Dialog / Popup
     */
    public GameObject CreateMsgDialog() {
        // Every create method here follows this pattern with its own fixed name, and that string
        // must match a prefab's file name exactly under the UI folder.
        string prefabName = "MessageDialog";
        // The non-generic Resources.Load returns an Object, and the result of Instantiate is cast
        // to GameObject. If no asset exists at this path, Load returns null and Instantiate then
        // throws. The copy gets no parent, so attaching it to any hierarchy is left to the caller.
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        // Instantiate appends "(Clone)" to the name; overwriting it makes the instance name equal
        // the asset name, here "MessageDialog".
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupGetItem() {
        string prefabName = "PopupGetItem";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupGetFile() {
        string prefabName = "PopupGetFile";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupMenuItem() {
        // Each menu popup is a distinct asset loaded by a fixed name and none takes parameters, so
        // the returned object is in the prefab's default state and any change to it is up to the
        // caller.
        string prefabName = "PopupMenuItem";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateItemEquipBtn(int itemId) {
        string prefabName = "ItemEquipBtn";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        // itemId only affects the name, not the asset: every id loads the same ItemEquipBtn
        // prefab, and itemId 7 yields an instance named "ItemEquipBtn_7", which tells several
        // buttons apart.
        obj.name = prefabName + "_" + itemId.ToString();
        return obj;
    }

    public GameObject CreatePopupSearchItem() {
        string prefabName = "PopupSearchItem";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupMenuMap() {
        string prefabName = "PopupMenuMap";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupMenuConfig() {
        string prefabName = "PopupMenuConfig";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupMenuMagatama() {
        // The three magatama popups (menu, power and continue) are separate assets that share
        // nothing beyond this load-and-rename pattern.
        string prefabName = "PopupMenuMagatama";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupPowerMagatama() {
        string prefabName = "PopupPowerMagatama";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupContinueMagatama() {
        string prefabName = "PopupContinueMagatama";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupHintList() {
        // Hint list, detail and confirm are three separate assets; each call creates another
        // instance, so opening one twice yields two objects unless the caller destroys the first.
        string prefabName = "PopupHintList";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupHintDetail() {
        string prefabName = "PopupHintDetail";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupHintConfirm() {
        string prefabName = "PopupHintConfirm";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupLinkConfirm() {
        // The asset name puts "Confirm" first, so the instance is named "PopupConfirmLink" even
        // though the method says LinkConfirm; the same holds for NewGame, DaysStart and BackTitle
        // below.
        string prefabName = "PopupConfirmLink";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupSlidePuzzleConfirm() {
        string prefabName = "PopupSlidePuzzleConfirm";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupNewGameConfirm() {
        // Another Confirm-first asset name: the instance is "PopupConfirmNewGame".
        string prefabName = "PopupConfirmNewGame";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupDaysStartConfirm() {
        string prefabName = "PopupConfirmDaysStart";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateHintContents(int hId) {
        string prefabName = "HintContents";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        // String concatenation converts hId implicitly, with the same result as an explicit
        // ToString: hId 12 yields "HintContents_12", while the loaded asset stays the same for all
        // ids.
        obj.name = prefabName + "_" + hId;
        return obj;
    }

    public GameObject CreatePopupPurchase() {
        string prefabName = "PopupPurchase";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupMenuArchive() {
        string prefabName = "PopupMenuArchive";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupDetailArchive() {
        string prefabName = "PopupDetailArchive";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupMenuHistory() {
        string prefabName = "PopupMenuHistory";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateRecordDaysContents(int days) {
        string prefabName = "RecordDaysContents";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        // As with the other id-suffixed methods, days changes only the instance name: days 3 gives
        // "RecordDaysContents_3" from the single RecordDaysContents prefab.
        obj.name = prefabName + "_" + days.ToString();
        return obj;
    }

    public GameObject CreatePopupBackTitle() {
        // The asset is "PopupConfirmBackTitle", so the returned object carries that name, not
        // "PopupBackTitle".
        string prefabName = "PopupConfirmBackTitle";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupConfirmWakeUp() {
        string prefabName = "PopupConfirmWakeUp";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupConfirmSkipTutorial() {
        string prefabName = "PopupConfirmSkipTutorial";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupPleaseRecovery() {
        string prefabName = "PopupPleaseRecovery";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreatePopupIAPSuccess() {
        string prefabName = "PopupIAPSuccess";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    /*
     * Scene
     */
    public GameObject CreateSceneDaysBegin() {
        // The scene section builds prefab instances in the same UI folder, not Unity scenes loaded
        // through SceneManager, so they are created and named exactly like the popups above.
        string prefabName = "SceneDaysBegin";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateSceneEndOfDay() {
        string prefabName = "SceneEndOfDay";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateSceneTitle() {
        string prefabName = "SceneTitle";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateSceneCaution() {
        string prefabName = "SceneCaution";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateSceneEndingResult() {
        // SceneEndingResult and SceneEnding are separate assets in the root UI folder; the ending
        // images created next come from the Ending subfolder instead.
        string prefabName = "SceneEndingResult";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateSceneEnding() {
        string prefabName = "SceneEnding";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateSceneEndingImage(string prefab_name) {
        // Here the caller supplies the asset name and the Ending subfolder is added to the path:
        // "Img1" loads "Prefabs/UI/Ending/Img1", and the instance takes the bare name "Img1"
        // without the folder.
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + "Ending/" + prefab_name),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefab_name;
        return obj;
    }

    public GameObject CreateTextEnding() {
        string prefabName = "TextEnding";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateSceneRealPart() {
        string prefabName = "SceneRealPart";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateTextRealPart() {
        string prefabName = "TextRealPart";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    /*
     * Terror
     */
    public GameObject CreateSceneTerror(string kind) {
        string prefabName = string.Empty;
        // kind is matched exactly and case-sensitively, in this order, against nine known strings;
        // a null kind throws on the Equals call.
        if (kind.Equals("blood_2d")) {
            prefabName = "SceneTerrorBlood";
        } else if (kind.Equals("hand_2d")) {
            prefabName = "SceneTerrorHand";
        } else if (kind.Equals("bug_2d")) {
            prefabName = "SceneTerrorBug";
        } else if (kind.Equals("body_2d")) {
            prefabName = "SceneTerrorBody";
        } else if (kind.Equals("face_2d")) {
            // "face_2d" maps to the fade variant; the plain and slide face prefabs are created by
            // their own methods below, not through this mapping.
            prefabName = "SceneTerrorFaceFade";
        } else if (kind.Equals("hair_2d")) {
            prefabName = "SceneTerrorHair";
        } else if (kind.Equals("ghost_knife_2d")) {
            prefabName = "SceneTerrorKnife";
        } else if (kind.Equals("shadow")) {
            // "shadow" and "blink_light" carry no "_2d" suffix, so callers must pass these exact
            // strings.
            prefabName = "SceneTerrorShadow";
        } else if (kind.Equals("blink_light")) {
            prefabName = "SceneTerrorBlinkLight";
        }
        // Terror prefabs live in their own subfolder: "blood_2d" loads
        // "Prefabs/UI/Terror/SceneTerrorBlood".
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + "Terror/" + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        // The instance is named after the chosen asset, not after kind, so it reads
        // "SceneTerrorFaceFade" for "face_2d".
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateSceneTerrorFace() {
        string prefabName = "SceneTerrorFace";
        // Loads a fixed asset from the Terror subfolder, bypassing the kind mapping in
        // CreateSceneTerror.
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + "Terror/" + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateSceneTerrorFaceSlide() {
        string prefabName = "SceneTerrorFaceSlide";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + "Terror/" + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateTextEndOfDay() {
        // Though placed after the terror methods, this and the next two load from the root UI
        // folder, not "Terror/".
        string prefabName = "TextEndOfDay";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateSceneDaysChoice() {
        string prefabName = "SceneDaysChoice";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateSceneGameOver() {
        string prefabName = "SceneGameOver";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    /*
     * Layer
     */
    public GameObject CreateFlashLayer() {
        // Layer asset names carry a "Popup" prefix, so this instance is named "PopupFlashLayer",
        // not after the method.
        string prefabName = "PopupFlashLayer";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateBlockLayer() {
        // The plain block layer and the black variant below are separate assets; this class keeps
        // no reference to either, so removing an instance is up to the caller.
        string prefabName = "PopupBlockLayer";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateBlockLayerFade() {
        // The fade variant loads the "PopupBlockLayerBlack" asset, which also becomes the instance
        // name.
        string prefabName = "PopupBlockLayerBlack";
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        obj.name = prefabName;
        return obj;
    }

    /*
     * Tutorial
     */
    public GameObject CreatePopupTutorial(int ty) {
        string prefabName = string.Empty;
        // Define constants are tested in order and the first equal one wins; ten types have
        // dedicated prefabs.
        if (ty == Define.TYPE_TUTORIAL_GHOST) {
            prefabName = "PopupTutorialGhost";
        } else if (ty == Define.TYPE_TUTORIAL_CTL) {
            // The control tutorial uses the "PopupTutorialMoveAndCamera" asset, whose name differs
            // from the constant's.
            prefabName = "PopupTutorialMoveAndCamera";
        } else if (ty == Define.TYPE_TUTORIAL_DAMAGE) {
            prefabName = "PopupTutorialDamage";
        } else if (ty == Define.TYPE_TUTORIAL_WAKEUP) {
            prefabName = "PopupTutorialWakeUp";
        } else if (ty == Define.TYPE_TUTORIAL_SCROLL) {
            prefabName = "PopupTutorialScroll";
        } else if (ty == Define.TYPE_TUTORIAL_SEARCH) {
            prefabName = "PopupTutorialSearch";
        } else if (ty == Define.TYPE_TUTORIAL_ARCHIVE) {
            prefabName = "PopupTutorialArchive";
        } else if (ty == Define.TYPE_TUTORIAL_HINT) {
            prefabName = "PopupTutorialHint";
        } else if (ty == Define.TYPE_TUTORIAL_ITEM) {
            prefabName = "PopupTutorialItem";
        } else if (ty == Define.TYPE_TUTORIAL_MENU) {
            prefabName = "PopupTutorialMenu";
        } else {
            // Any ty matching none of the ten constants falls through to the "PopupTutorialAll"
            // prefab rather than failing.
            prefabName = "PopupTutorialAll";
        }
        // Tutorial prefabs sit in their own subfolder: a ty equal to Define.TYPE_TUTORIAL_HINT
        // loads "Prefabs/UI/Tutorial/PopupTutorialHint".
        GameObject obj = (GameObject)Instantiate(Resources.Load(prePath + "Tutorial/" + prefabName),
                                                 new Vector3(1, 1, 1), Quaternion.identity);
        // The instance takes the bare prefab name without the Tutorial/ prefix, for example
        // "PopupTutorialHint".
        obj.name = prefabName;
        return obj;
    }

    /*
     * Effect
     */
    public GameObject CreateGetMagatama() {
        // The short asset name "GetMag" is also the instance name, so searching for the method's
        // full wording will not find it.
        string prefabName = "GetMag";
        // The generic Load returns a GameObject with no cast; if no asset is found it returns
        // null, and reading prefab.transform on the next line throws.
        GameObject prefab = Resources.Load<GameObject>(prePath + prefabName);

        // Placing the copy at the prefab's own root position and rotation reproduces the placement
        // stored in the asset, unlike the fixed (1,1,1) used above; all four effect methods work
        // this way.
        GameObject obj = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateTapEffect() {
        // TapScreenEffect and TapEffect2D below are separate assets, each created with the
        // prefab's own transform.
        string prefabName = "TapScreenEffect";
        GameObject prefab = Resources.Load<GameObject>(prePath + prefabName);

        GameObject obj = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateTapEffect2D() {
        string prefabName = "TapEffect2D";
        GameObject prefab = Resources.Load<GameObject>(prePath + prefabName);

        GameObject obj = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
        obj.name = prefabName;
        return obj;
    }

    public GameObject CreateMapPlayerSymbol() {
        // Same effect-style creation: the symbol appears at the position saved in its prefab until
        // the caller moves it.
        string prefabName = "MapPlayerSymbol";
        GameObject prefab = Resources.Load<GameObject>(prePath + prefabName);

        GameObject obj = Instantiate(prefab, prefab.transform.position, prefab.transform.rotation);
        // Renaming drops the "(Clone)" suffix here too, so the instance is named
        // "MapPlayerSymbol".
        obj.name = prefabName;
        return obj;
    }
}
