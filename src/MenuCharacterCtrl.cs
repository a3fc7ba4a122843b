/*
 * Drives the character-selection menu panel. Enabling it activates the character selector and
 * subscribes to scroll events, and disabling reverses both. Each scroll refreshes the name, the
 * category label and its color, and shows the enabled or disabled play button by unlock state; one
 * locked character shows a like button instead. Play stores the selected character as active and
 * broadcasts a selection event.
 */
using UnityEngine;

public class MenuCharacterCtrl : MonoBehaviour {

    public GameObject characterSelector;
    public UnityEngine.UI.Text characterName;
    public UnityEngine.UI.Text characterCategory;
    public GameObject playEnableButton;
    public GameObject playDisableButton;
    public GameObject likeButton;

    /// <summary>
    /// Both properties look up the CharacterSelector component on every read, so characterSelector
    /// must carry one.
    /// </summary>
    public Character ActiveCharacter
    {
        get { return characterSelector.GetComponent<CharacterSelector> ().ActiveCharacter; }
    }

    public Character SelectedCharacter
    {
        get { return characterSelector.GetComponent<CharacterSelector> ().SelectedCharacter; }
    }

    public void Show()
    {
        gameObject.SetActive(true);
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }

    void OnEnable()
    {
        characterSelector.SetActive (true);
        // Subscribing here and unsubscribing in OnDisable keeps a hidden menu from reacting to
        // scrolls.
        EventManager.StartListening ("CHARACTER_SCROLLED", OnCharacterScrolled);
    }

    void OnDisable()
    {
        characterSelector.SetActive (false);
        EventManager.StopListening ("CHARACTER_SCROLLED", OnCharacterScrolled);
    }

    void Update()
    {
        if (Input.GetKeyDown (KeyCode.Escape)) {
            // Escape closes the menu only while the menu controller is in the character-selection
            // state.
            if (MenuCtrl.instance.GetState () == MenuCtrl.State.SELECT_CHARACTER) {
				MenuCtrl.instance.HideSelectHero ();
			}
		}
	}

	void OnCharacterScrolled(EventManager.EventParams param)
	{
		// The cast assumes every CHARACTER_SCROLLED payload is a CharacterScrolledEventParams; any
		// other type throws InvalidCastException.
		Character character = ((CharacterScrolledEventParams)param).character;
        UpdateCharacterName(character.name);
        UpdateCharacterCategory(character.category.ToString(), Character.CategoryColor(character.category));
        SetPlayButtonActive(character.unlocked);

		// Runs after SetPlayButtonActive, so for a locked "K" it hides both play buttons that call
		// just set.
		if (character.ID == "K" && !character.unlocked) {
            playEnableButton.SetActive(false);
            playDisableButton.SetActive(false);
            likeButton.SetActive(true);
        } else {
            likeButton.SetActive(false);
        }
	}

    public void UpdateCharacterName(string name)
    {
        characterName.text = name;
    }

    public void UpdateCharacterCategory(string name, Color color)
    {
        characterCategory.text = name;
        characterCategory.color = color;
    }

    /// <summary>
    /// Exactly one play button is visible; false shows the disabled one.
    /// </summary>
    public void SetPlayButtonActive(bool active)
    {
        playEnableButton.SetActive(active);
        playDisableButton.SetActive(!active);
    }

    public void OnTouchPlayEnableButton()
    {
        // Unlock status is checked again from Settings rather than inferred from which button was
        // shown.
        if (Settings.IsCharacterUnlocked(SelectedCharacter.ID)) {
            Settings.SetActiveCharacter(SelectedCharacter.ID);
            EventManager.TriggerEvent("CHARACTER_SELECTED", null);
        }
    }

    public void OnLikeButtonClicked()
    {
        Utils.OpenFacebook("000000000000000", "mellalin");
        // The character is granted as soon as the page is asked for, then its selector entry is
        // refreshed and un-grayed.
        Settings.GiveCharacter(SelectedCharacter);
        characterSelector.GetComponent<CharacterSelector>().UpdateSelected(SelectedCharacter, false);
        characterSelector.GetComponent<CharacterSelector>().Ungrayscale(SelectedCharacter.gameObject);
    }

}
