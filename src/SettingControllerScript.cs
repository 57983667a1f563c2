/*
 * Drives a settings popup that picks between finger and joystick input and edits a level number,
 * keeping both in LevelManager. Start copies the stored level into the input field and re-applies
 * the stored mode, and closing the popup writes the typed level back.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text.RegularExpressions;

public class SettingControllerScript : MonoBehaviour
{
    [SerializeField] private GameObject popupCanvas;
    [SerializeField] private Button fingerObject;
    [SerializeField] private Button joysticObject;
    [SerializeField] private GameObject fingerCheck;
    [SerializeField] private GameObject joystickCheck;
    [SerializeField] private Text joystickText;
    [SerializeField] private Text fingerText;
    [SerializeField] private InputField levelInput;
    // Start is called before the first frame update
    private void Start()
    {
        // The stored mode is read once here, and the chosen click handler writes the same value
        // back, so any stored value other than 1 becomes 0.
        GetLevel();
        int tmpIsJoystick = LevelManager.Instance.GetIsJoystick();

        if(tmpIsJoystick == 1){
            JoystickClick();
        }else{
            FingerClick();
        }

    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Half alpha dims the joystick button and label while the finger pair goes fully opaque. Color
    /// is a struct, so each edited copy must be assigned back for the change to show.
    /// </summary>
    public void FingerClick(){
        Color joystickImageColor = joysticObject.GetComponent<Image>().color;
        joystickImageColor.a = 0.5f;
        joysticObject.GetComponent<Image>().color =joystickImageColor;
        Color joystickTextColor = joystickText.color;
        joystickTextColor.a = 0.5f;
        joystickText.color =joystickTextColor;
        Color fingerImageColor = fingerObject.GetComponent<Image>().color;
        fingerImageColor.a = 1f;
        fingerObject.GetComponent<Image>().color =fingerImageColor;
        Color fingerTextColor = fingerText.color;
        fingerTextColor.a = 1f;
        fingerText.color =fingerTextColor;
        LevelManager.Instance.SetIsJoystick(0);

    }
    /// <summary>
    /// Mirror of FingerClick: dims the finger pair, brightens the joystick pair and stores 1.
    /// </summary>
    public void JoystickClick(){
        Color fingerImageColor = fingerObject.GetComponent<Image>().color;
        fingerImageColor.a = 0.5f;
        fingerObject.GetComponent<Image>().color =fingerImageColor;
        Color fingerTextColor = fingerText.color;
        fingerTextColor.a = 0.5f;
        fingerText.color =fingerTextColor;
        Color joystickImageColor = joysticObject.GetComponent<Image>().color;
        joystickImageColor.a = 1f;
        joysticObject.GetComponent<Image>().color =joystickImageColor;
        Color joystickTextColor = joystickText.color;
        joystickTextColor.a = 1f;
        joystickText.color =joystickTextColor;
        LevelManager.Instance.SetIsJoystick(1);

    }

    /// <summary>
    /// Called only from PopupClose.
    /// </summary>
    private void SetLevel(){
        string tmpLevel = levelInput.text;
        // Only digits survive, so "-5" becomes "5". If nothing is left, or the level is below 1,
        // no level is stored.
        tmpLevel = Regex.Replace(tmpLevel, "[^0-9]", string.Empty); 
        int level;
        if (int.TryParse(tmpLevel, out level) && level > 0)
            LevelManager.Instance.SetLevel(level);
    }
    /// <summary>
    /// Fills the field with the stored level, which PopupClose later reads back through SetLevel.
    /// </summary>
    private void GetLevel(){
        int tmpLevel = LevelManager.Instance.GetLevel();
		Debug.Log(tmpLevel);
		levelInput.text = tmpLevel.ToString();
    }

    public void PopupOpen(){
        popupCanvas.SetActive(true);
    }
    /// <summary>
    /// The popup hides before the typed level is read and stored.
    /// </summary>
    public void PopupClose(){
        popupCanvas.SetActive(false);
        SetLevel();
    }
}
