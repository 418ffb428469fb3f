using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

// ADDING A CONTROLLER TO STORE INFO FOR UI OBJECTS IN SCENE HIERARCHY
public class UIGamepadManager : MonoBehaviour {

    /// <summary>
    /// Cached singleton; filled on first use by instance or Exists.
    /// </summary>
    private static UIGamepadManager s_Instance = null;
    public static UIGamepadManager instance {
        get {
            // Resolved lazily on first access, so callers in Awake of other objects may still get
            // null if this object is not yet loaded.
            if(s_Instance == null) {
                s_Instance = FindObjectOfType(typeof (UIGamepadManager )) as UIGamepadManager;
                if (s_Instance == null && Application.isEditor) 
                    Debug.LogError("Could not locate a UIGampadManager object. You should have exactly one UIGampadManager in the scene.");
            }
                
            return s_Instance;
        }
    }
    
    
    private List<HotkeyInfo> hotkeys;
    
    public enum GAMEPAD_DIRECTION {
        UP = 0,
        DOWN,
        LEFT,
        RIGHT,
        NONE
    }
    
    // Store the info about each Gamepad friendly element. This is useful in situations where you leave a page and come back.
    // Since it is stored in the Dictionary of instance IDs it is injected at runtime and persistant across scenes.
    public class UIGamepadInfo {
        public UIListButton lastHoveredListButton;
    }
    
    public class HotkeyInfo {
        public string trigger;
        public AutoSpriteControlBase control;
        public HotkeyInfo(string theTrigger, AutoSpriteControlBase theControl) {
            trigger = theTrigger;
            control = theControl;
        }
    }
    
    public EZAnimation.EASING_TYPE listEaseType;
    private bool useGamepad;
    private bool gamepadAvailable;
    public float scrollTimeThreshold = 0.15f;
    public float invokeDelayOnTap = 0.15f;
    public bool mirrorCompasses = true;
    public float listEaseTime = 0.25f;
    
    private UIManager uiManager;
    private AutoSpriteControlBase activeControl;
    private UIGamepadCompass activeCompass;
    private Dictionary<int, UIGamepadInfo> infoDict;
    
    private float deadzone = 0.65f;
    
    private bool skipInputPolling;
    private POINTER_INFO ptr;
    private GameObject firstHoverObject;
    
    private bool useGamepadIfAvailable = true;

    

    /// <summary>
    /// Unlike instance, this never logs an error when no manager is found; use it to test for one
    /// quietly.
    /// </summary>
    public static bool Exists() {
        if(s_Instance == null) {
            s_Instance = FindObjectOfType(typeof (UIGamepadManager )) as UIGamepadManager;
        }
        return s_Instance != null;
    }
    void Awake() {
        hotkeys = new List<HotkeyInfo>();
        ptr = new POINTER_INFO();
        
        // Check for joysticks
        gamepadAvailable = (Input.GetJoystickNames().Length > 0) ? true : false;
        
        
        if(useGamepadIfAvailable) {
            useGamepad = gamepadAvailable;
        } else {
            useGamepad = false;
        }
        
        // Each axis keeps its own repeat interval, which PollGamepadStick shrinks while held and
        // restores to scrollTimeThreshold on release.
        scrollTimeThresholdVertical = scrollTimeThreshold;
        scrollTimeThresholdHorizontal = scrollTimeThreshold;
        
        infoDict = new Dictionary<int, UIGamepadInfo>();
    }
    
    
    // Use this for initialization
    void Start () {
        
        this.uiManager = this.gameObject.GetComponent<UIManager>();
    }
    
    /// <summary>
    /// Call again when controllers may have been plugged in or removed; this overwrites useGamepad
    /// even if mouse or touch had switched it off.
    /// </summary>
    public void CheckForJoysticks() {
        // Check for joysticks
        gamepadAvailable = (Input.GetJoystickNames().Length > 0) ? true : false;
        
        
        if(useGamepadIfAvailable) {
            useGamepad = gamepadAvailable;
        } else {
            useGamepad = false;
        }       
    }
    
    /// <summary>
    /// Hotkeys are never removed, and duplicates are kept, so the same trigger can tap several
    /// controls in one frame.
    /// </summary>
    public void RegisterHotkey(string theTrigger, AutoSpriteControlBase theControl) {
        hotkeys.Add(new HotkeyInfo(theTrigger, theControl));
    }
    
    public bool GetIfUsingGamepad() {
        return useGamepad;
    }
    
    
    // These methods allow us to save state for UI buttons and lists between screens without having to modify their code
    public UIGamepadInfo GetUIGamepadInfo(GameObject theGO) {
        if(!infoDict.ContainsKey(theGO.GetInstanceID())) {
            infoDict.Add(theGO.GetInstanceID(), new UIGamepadInfo());
        }
        
        return infoDict[theGO.GetInstanceID()];
    }

    // Removing hover state from previously hovered AutoSpriteControlBase
    private void RemoveHoverFrom(AutoSpriteControlBase unfocusedControl) {

        if(unfocusedControl == null) {
            return;
        }
        
        // The shared pointer is reset before each synthetic event so no data from a previous event
        // reaches the control.
        ptr.Reset(0);
        ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS_OUT;
        unfocusedControl.OnInput(ptr);
    }
    
    public void HoverFocusTo(GameObject focusObject) {
        Debug.Log("HoverFocusTo: " + focusObject);
        
        if(focusObject != null && focusObject.active == false) {
            Debug.Log(focusObject + " is not active");
        }
        
        // The first object ever requested is remembered even when the gamepad is off, so focus can
        // start there once gamepad input begins.
        if(firstHoverObject == null) {
            Debug.Log("UIGamepadManager: HoverFocusTo setting firstHoverObject");
            firstHoverObject = focusObject;
        }
        
        if(!useGamepad) {
            Debug.Log("UIGamepadManager: HoverFocusTo useGamepad failure");
            return;
        }
        
        if(focusObject == null) {
            Debug.LogWarning("UIGamepadManager: tried to HoverFocusTo to null object");
            return;
        }


        // Setting off hover state on the outgoing control, and onHover on the new control
        AutoSpriteControlBase lastControl = activeControl;
        AutoSpriteControlBase currentControl = focusObject.GetComponent<AutoSpriteControlBase>();
        if(currentControl == null) {
            Debug.Log("currentControl is null");

            // This object is likely a list, so focus goes to one of its items instead.
            
            UIScrollList currentList = focusObject.GetComponent<UIScrollList>();
            if(currentList != null) {
                UIGamepadInfo info = GetUIGamepadInfo(currentList.gameObject);

                // GetItem(0) is read before checking the saved item, so an empty list falls to the
                // unsupported branch only when nothing was saved.
                IUIListObject onlyItem = currentList.GetItem(0);
                if(info.lastHoveredListButton != null) {
                    currentControl = info.lastHoveredListButton;
                    currentControl.gameObject.active = true;
                }
                else if(onlyItem is AutoSpriteControlBase) {
                    currentControl = (AutoSpriteControlBase) onlyItem;
                    currentControl.gameObject.active = true;
                }
                else {
                    Debug.Log("Unsupported List content hit in UIGamepadManager");
                    return;
                }
            }
        }

        if(currentControl == null) {
            Debug.LogError("UIGamepadManager unsupported UIGamepadManager control hit");
            return;
        } else {
            // The new control is hovered before the old one is released; a control that is
            // refocused keeps its hover.
            ptr.Reset(0);
            ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS_OVER;
            currentControl.OnInput(ptr);

            activeControl = currentControl;
            activeCompass = activeControl.gameObject.GetComponent<UIGamepadCompass>();
            
            // Perform list specific logic for snapping the list to the element
            if(activeControl is IUIListObject) {
                IUIListObject activeListButton = (IUIListObject) activeControl;
                
                // Navigates the list to the selected item
                UIScrollList scrollList = activeCompass.parentCompass.scrollList;
                if(scrollList == null) {
                    Debug.LogError("scrollList null");
                } else {
                    scrollList.ScrollToItem(activeListButton, listEaseTime, listEaseType);
                    GetUIGamepadInfo(scrollList.gameObject).lastHoveredListButton = (UIListButton) activeControl;
                }
                
            }
        }   
        

        
        if(lastControl != null && lastControl != currentControl) {
            
            RemoveHoverFrom(lastControl);
        }
        

        
        
    }
    
    // Generic call to send a tap input to an IUIObject that does not require instanced POINTER_INFO
    private void SendTAP(IUIObject uiobject) {
        ptr.Reset(0);
        ptr.evt = POINTER_INFO.INPUT_EVENT.TAP;
        uiobject.OnInput(ptr);
    }
    
    // Giving button sounds or visuals a chance to warm up before sending the input event
    private IEnumerator SendTAP_WithFakedDelay(float invokeDelay, UIButton button) {
        
        
        if(button.soundOnClick != null) {
            button.soundOnClick.PlayOneShot(button.soundOnClick.clip);
        }       
        
        
        skipInputPolling = true;
        uiManager.blockInput = true;
        button.SetControlState(UIButton.CONTROL_STATE.PRESSED);
        yield return new WaitForSeconds(invokeDelay);
        
        // Removing the sound effect so that the button can process its own so that it won't be doubled
        // Not a clean solution, but not a horrible one
        AudioSource clickSound_saved = button.soundOnClick;
        button.soundOnClick = null;
        SendTAP(button);
        button.soundOnClick = clickSound_saved;
        
        // Both flags stay set until the delay ends, so Update skips all polling, hotkeys included,
        // during the press.
        skipInputPolling = false;
        uiManager.blockInput = false;
    }
    private void HandleTap(AutoSpriteControlBase control) {
        if(control == null) {
            return;
        }

        // Make sure we don't tap invisible controls
        if(!control.active) {
            return;
        }

        // All UIButtons will perform visual and sound feedback
        if(control is UIButton) {
            UIButton buttonControl = (UIButton) control;
            
            // Repeating buttons get PRESS_DOWN only; the matching RELEASE comes from ReleaseButton
            // when an action button is let go.
            if(buttonControl.repeat) {
                ptr.Reset(0);
                ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS_DOWN;
                buttonControl.OnInput(ptr);
            } else {
                StartCoroutine(SendTAP_WithFakedDelay(invokeDelayOnTap, buttonControl));
            }
        } else {
            SendTAP(control);
            
            // Re-hovering after the tap keeps the focused control highlighted, since a tap can
            // clear its hover state.
            if(control == activeControl) {
                ptr.Reset(0);
                ptr.evt = POINTER_INFO.INPUT_EVENT.PRESS_OVER;
                control.OnInput(ptr);
                
            }
        }
    }

    private void ReleaseButton(UIButton button) {
        ptr.Reset(0);
        ptr.evt = POINTER_INFO.INPUT_EVENT.RELEASE;
        button.OnInput(ptr);
        
        // After release the focused button returns to FOCUS rather than normal so the highlight
        // stays on it.
        if(button == activeControl) {
            button.SetControlState(UIButton.CONTROL_STATE.FOCUS);
        }
    }
    
    private GameObject GetNextGameObject(UIGamepadCompass compass, GAMEPAD_DIRECTION dir) {

        if(compass == null) {
            return null;
        }

        GameObject next = null;
        if(activeControl != null) {
            if(compass != null) {
                next = compass.GetNext(dir);
            } else {
                Debug.LogError("Trying to gamepad navigate away from object that doesn't have a UIGamepadCompass");
            }
        }
        return next;
    }
    
    /// <summary>
    /// Tries, in order, the active control, the active compass, the first requested object, any
    /// compass not on a list item, then any compass at all.
    /// </summary>
    private void FindAndHoverToAnActiveControl() {
        //  #### PREEMPTIVE LOCATE ACTIVE CONTROL BECAUSE RUNTIME CONTROLLER DOES THIS ON ANY EVENT
        //  ####    Replace or drill to find the first eligible option
        Debug.Log("FindAndHoverToAnActiveControl");

        if(activeControl != null) {
            HoverFocusTo(activeControl.gameObject);
        } else if(activeCompass != null) {
            HoverFocusTo(activeCompass.gameObject);
        } else if(firstHoverObject != null) {
            HoverFocusTo(firstHoverObject);
        } else {
            // We couldn't find any useful focal point
            
            UnityEngine.Object [] objects = FindObjectsOfType(typeof(UIGamepadCompass));
            for(int i = 0; i < objects.Length; i++) {
                UIGamepadCompass comp = (UIGamepadCompass) objects[i];
                
                // Skip it if its a list component. Navigation around the lists should only happen through their child nodes
                if(comp.gameObject.GetComponent<UIListButton>() != null) {
                    continue;
                }
                
                // This object will qualify as a focal point
                HoverFocusTo(comp.gameObject);
                return;
            }
            
            // This is risky because we don't know if we have a reference to something without a COmpass attached
            // at this point
            activeCompass = FindObjectOfType(typeof(UIGamepadCompass)) as UIGamepadCompass;
            
            if(activeCompass != null) {
                HoverFocusTo(activeCompass.gameObject);
            }
        }
    }
    
    private void MoveGamepadPointer(GAMEPAD_DIRECTION gdir) {
        if(activeCompass == null) {
            FindAndHoverToAnActiveControl();
            
        }
        
        
        HoverFocusTo(GetNextGameObject(activeCompass, gdir));
                
                
    }
    
    /// <summary>
    /// The stick code passes -1 for up and +1 for down, so +1 maps to DOWN.
    /// </summary>
    private void MoveVertical(int dir) {
        //      +1      -1
        //UP  =     0       1
        //DOWN =    1       0
        GAMEPAD_DIRECTION gdir = (dir > 0) ? GAMEPAD_DIRECTION.DOWN : GAMEPAD_DIRECTION.UP;
        
        MoveGamepadPointer(gdir);
    }
    
    /// <summary>
    /// The stick code passes -1 for stick right, so +1 here means stick left and maps to LEFT.
    /// </summary>
    private void MoveHorizontal(int dir) {
        //      +1      -1
        //LEFT  =   2       3
        //RIGHT =   3       2
        GAMEPAD_DIRECTION gdir = (dir > 0) ? GAMEPAD_DIRECTION.LEFT : GAMEPAD_DIRECTION.RIGHT;      
        
        MoveGamepadPointer(gdir);
    }
    
    
    // On mouse input disable gamepad input and viceversa (gamepad doesn't support multitouch)
    private void CheckActiveInputMethod() {
        if(useGamepad == true) {
            if( (Input.GetMouseButtonDown(0)) || 
                (Input.GetMouseButtonDown(1)) || 
                (Input.GetMouseButtonDown(2)) ) {

                useGamepad = false;
            }       
            
            if(Input.touchCount > 0) {
                useGamepad = false;
            }
        } else {
            if(useGamepadIfAvailable == true) {
                if((InControl.InputManager.ActiveDevice.DPadX != 0) || 
                   (InControl.InputManager.ActiveDevice.DPadY != 0)) {
                    
                    // When switching back, an unset active control is seeded from the first
                    // requested object so navigation has a start point.
                    if(activeControl == null && firstHoverObject != null) {
                        activeControl = firstHoverObject.GetComponent<AutoSpriteControlBase>();
                    }
                    
                    useGamepad = true;
                }
            }
        }
            
    }
    
    private void Update() {

        if(skipInputPolling == true) {
            return;
        }

        // CHECK FOR ACTIVE INPUT 
        CheckActiveInputMethod();
        
        
        // POLL GAMEPAD
        if(useGamepad) {
            
            PollGamepadStick();
            for(int i = 0; i < hotkeys.Count; i++) {
                if(Input.GetButtonDown(hotkeys[i].trigger)) {
                    HandleTap(hotkeys[i].control);
                }
            }
            
            // Back and the action buttons only act while GlobalVars.isAlive is false, so they do
            // nothing during play.
            if(InControl.InputManager.ActiveDevice.Action2.WasPressed && !GlobalVars.isAlive) {
                GlobalVars.gameController.ControllerBackButtonPressed();
            }
            
            if(InControl.InputManager.ActiveDevice.Action1.WasPressed ||
               InControl.InputManager.ActiveDevice.Action3.WasPressed ||
               InControl.InputManager.ActiveDevice.Action4.WasPressed) {

                if(!GlobalVars.isAlive) {
                    HandleTap(activeControl);
                }
            } else if(InControl.InputManager.ActiveDevice.Action1.WasReleased ||
                      InControl.InputManager.ActiveDevice.Action2.WasReleased ||
                      InControl.InputManager.ActiveDevice.Action3.WasReleased ||
                      InControl.InputManager.ActiveDevice.Action4.WasReleased) {
                        
                if(activeControl is UIButton) {
                    ReleaseButton((UIButton) activeControl);
                }
            }


        }
    }
    
    float scrollTimeThresholdVertical;
    float prevStickVertical;
    int stickVerticalDir;
    float stickVerticalCounter;
    

    float scrollTimeThresholdHorizontal;
    float prevStickHorizontal;
    int stickHorizontalDir;
    float stickHorizontalCounter;


    
    /// <summary>
    /// Both axes use the same scheme: move at once on a new push, then repeat while held, each
    /// repeat 0.01 s sooner down to 0.03 s. With 0.15 a held stick moves at 0.15, then 0.14, 0.13
    /// seconds later.
    /// </summary>
    private void PollGamepadStick() {
        
        // HANDLE VERTICAL
        float stickVertical = 0; 
        if(GlobalVars.controllerXYInputAllowed && !GlobalVars.isAlive)  {
            // D-pad and both sticks are summed, so two small inputs together can pass the
            // deadzone, and the sum may exceed 1.
            stickVertical = InControl.InputManager.ActiveDevice.DPadY + InControl.InputManager.ActiveDevice.LeftStickY + InControl.InputManager.ActiveDevice.RightStickY;
        }

        // Values strictly inside plus or minus 0.65 count as neutral.
        if(stickVertical < deadzone && stickVertical > -deadzone) {
            stickVertical = 0; 
        }
        
        if(stickVertical != 0) {
            // NEW INPUT - MOVE IT IMMEDIATELY
            if(prevStickVertical == 0) {
                scrollTimeThresholdVertical = scrollTimeThreshold;
                // Positive stick Y, which is up, becomes -1.
                stickVerticalDir = (stickVertical > 0) ? -1 : 1;
                MoveVertical(stickVerticalDir);
                stickVerticalCounter = 0f;
            } else {
                // HANDLE REPEATS
                int checkStickDir = (stickVertical > 0) ? -1 : 1;
                if(checkStickDir == stickVerticalDir) {
                    stickVerticalCounter += Time.deltaTime;
                    
                    // A loop, not a single check, so a long frame still fires every repeat that
                    // fell due; the leftover time carries over.
                    while(stickVerticalCounter > scrollTimeThresholdVertical) {
                        // MOVE TO NEXT ITEM IN LIST
                        MoveVertical(stickVerticalDir);
                        stickVerticalCounter -= scrollTimeThresholdVertical;
                        scrollTimeThresholdVertical -= 0.010f;
                        if(scrollTimeThresholdVertical < 0.03f) {
                            scrollTimeThresholdVertical = 0.030f;
                        }
                    }
                }
                // NEW INPUT - OR NEW STICK DIRECTION
                else {
                    
                    scrollTimeThresholdVertical = scrollTimeThreshold;
                    stickVerticalCounter = 0f;
                    stickVerticalDir = checkStickDir;
                    MoveVertical(stickVerticalDir);
                }

            }
            
            
            
        }
        // STICK IN NEUTRAL - DON'T PROCESS
        else {
            scrollTimeThresholdVertical = scrollTimeThreshold;
            stickVerticalCounter = 0f;
        }
        // Previous value is stored after the deadzone, so leaving the deadzone counts as a new
        // push.
        prevStickVertical = stickVertical;
        
        
        
        
        
        // HANDLE HORIZONTAL
        float stickHorizontal = 0; 
        if(GlobalVars.controllerXYInputAllowed && !GlobalVars.isAlive)  {
            stickHorizontal = InControl.InputManager.ActiveDevice.DPadX + InControl.InputManager.ActiveDevice.LeftStickX + InControl.InputManager.ActiveDevice.RightStickX;
        }
        if(stickHorizontal < deadzone && stickHorizontal > -deadzone) {
            stickHorizontal = 0; 
        }
        
        if(stickHorizontal != 0) {
            // NEW INPUT - MOVE IT IMMEDIATELY
            if(prevStickHorizontal == 0) {
                scrollTimeThresholdHorizontal = scrollTimeThreshold;
                stickHorizontalDir = (stickHorizontal > 0) ? -1 : 1;
                MoveHorizontal(stickHorizontalDir);
                stickHorizontalCounter = 0f;
            } else {
                // HANDLE REPEATS
                int checkStickDir = (stickHorizontal > 0) ? -1 : 1;
                if(checkStickDir == stickHorizontalDir) {
                    stickHorizontalCounter += Time.deltaTime;
                    
                    while(stickHorizontalCounter > scrollTimeThresholdHorizontal) {
                        // MOVE TO NEXT ITEM IN LIST
                        MoveHorizontal(stickHorizontalDir);
                        stickHorizontalCounter -= scrollTimeThresholdHorizontal;
                        scrollTimeThresholdHorizontal -= 0.010f;
                        if(scrollTimeThresholdHorizontal < 0.03f) {
                            scrollTimeThresholdHorizontal = 0.030f;
                        }
                    }
                }
                // NEW INPUT - OR NEW STICK DIRECTION
                else {
                    
                    scrollTimeThresholdHorizontal = scrollTimeThreshold;
                    stickHorizontalCounter = 0f;
                    stickHorizontalDir = checkStickDir;
                    MoveHorizontal(stickHorizontalDir);
                }

            }
            
            
            
        }
        // STICK IN NEUTRAL - DON'T PROCESS
        else {
            scrollTimeThresholdHorizontal = scrollTimeThreshold;
            stickHorizontalCounter = 0f;
        }
            
        
        
        prevStickHorizontal = stickHorizontal;
    }
    
}
