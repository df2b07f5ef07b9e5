/*
 * Runs a touch-driven keyboard quiz. Awake builds the QuestionManager and the twelve per-key
 * arrays, and Start measures each key and button as a world-space rectangle and asks the first
 * question. Update then reads touch edges and routes them to the revise, toggle and submit buttons
 * or to key selection, before repainting the keys and toggle labels. Submit hands selectedKeys to
 * QuestionManager.CheckAwnser, flashes the result through ConfirmFlash and asks again.
 */
using UnityEngine;
using UnityEngine.UI;

public class MusicLearner : MonoBehaviour {

	public Camera camera;

	public QuestionManager questionManager;
	public Text questionText;

	public Transform key_C;
	public Transform key_Db;
	public Transform key_D;
	public Transform key_Eb;
	public Transform key_E;
	public Transform key_F;
	public Transform key_Gb;
	public Transform key_G;
	public Transform key_Ab;
	public Transform key_A;
	public Transform key_Bb;
	public Transform key_B;

	public ConfirmFlash confirmFlash;

	/// <summary>
	/// keys, keySprites, keyBounds, hoveredKey and selectedKeys share one index, 0 for C up to 11
	/// for B, matching QuestionManager.Note and the answer array.
	/// </summary>
	private Transform[] keys;
	private SpriteRenderer[] keySprites;
	private Rect[] keyBounds; 

	public Color highlightColor;
	public Color[] highlightColors;

	public Transform submitButton;
	public Rect submitButtonBound;

	public Transform reviseButton;
	public Rect reviseButtonBound;

	/// <summary>
	/// GetInput rewrites these every frame; the start and end flags are true only on the single
	/// frame where inputTouching changes.
	/// </summary>
	public Vector2 inputPosition;
	public bool inputTouching;
	public bool inputTouchingPrev;
	public bool inputStartTouching;
	public bool inputEndTouching;

	public bool[] hoveredKey;
	public bool[] selectedKeys;

	public SpriteRenderer Diagram;
	public SpriteRenderer DiagramBG;

	public Transform intervalButton;
	public Text intervalButtonLabel;
	public Rect intervalButtonBound;

	public Transform scalesButton;
	public Text scalesButtonLabel;
	public Rect scalesButtonBound;

	public Transform relativeButton;
	public Text relativeButtonLabel;
	public Rect relativeButtonBound;

	public Color toggleOnColour;
	public Color toggleOffColour;

	void Awake() {
		// The manager is created and initialised here, before anything asks a question, because
		// NewQuestion fills the answer array that Init allocates.
		questionManager = new QuestionManager();
		questionManager.Init();

		// This order fixes each key's index; it must follow the Note enum order, or answers will
		// be checked against the wrong keys.
		keys = new Transform[] {key_C, key_Db, key_D, key_Eb, key_E, key_F, key_Gb, key_G, key_Ab, key_A, key_Bb, key_B};
		keySprites = new SpriteRenderer[QuestionManager.SEMITONES_PER_OCTAVE];
		for (int i = 0; i < keys.Length; i++) {
			keySprites[i] = keys[i].GetComponent<SpriteRenderer>();
		}
		keyBounds = new Rect[QuestionManager.SEMITONES_PER_OCTAVE];
		
		hoveredKey = new bool[QuestionManager.SEMITONES_PER_OCTAVE];
		selectedKeys = new bool[QuestionManager.SEMITONES_PER_OCTAVE];

		// Picks one highlight colour per run; highlightColors needs at least one entry because the
		// int Random.Range excludes its upper bound.
		highlightColor = highlightColors[Random.Range(0, highlightColors.Length)];
	}

	void Start() {
		// ~~~~~~ Key bounds ~~~~~~

		for (int i = 0; i < keys.Length; i ++) {
			Transform t = keys[i];
			// Treats localScale as the world size around the centre, so a key at (2, 0) with scale
			// (1, 4) gives a rectangle from x 1.5 to 2.5 and y -2 to 2. Bounds are taken only
			// here, so keys moved later keep their old hit areas.
			Rect r = new Rect(t.position.x - (t.localScale.x / 2), t.position.y - (t.localScale.y / 2), t.localScale.x, t.localScale.y);
			keyBounds[i] = r;
		}

		submitButtonBound = new Rect(submitButton.position.x - (submitButton.localScale.x / 2), submitButton.position.y - (submitButton.localScale.y / 2), submitButton.localScale.x, submitButton.localScale.y);
		
		reviseButtonBound = new Rect(reviseButton.position.x - (reviseButton.localScale.x / 2), reviseButton.position.y - (reviseButton.localScale.y / 2), reviseButton.localScale.x, reviseButton.localScale.y);
		
		intervalButtonBound = new Rect(intervalButton.position.x - (intervalButton.localScale.x / 2), intervalButton.position.y - (intervalButton.localScale.y / 2), intervalButton.localScale.x, intervalButton.localScale.y);
		scalesButtonBound = new Rect(scalesButton.position.x - (scalesButton.localScale.x / 2), scalesButton.position.y - (scalesButton.localScale.y / 2), scalesButton.localScale.x, scalesButton.localScale.y);
		relativeButtonBound = new Rect(relativeButton.position.x - (relativeButton.localScale.x / 2), relativeButton.position.y - (relativeButton.localScale.y / 2), relativeButton.localScale.x, relativeButton.localScale.y);

		// Start runs after Awake, so the manager is initialised before the first question text is
		// shown.
		AskQuestion();
	}

	void Update() {
		// swutchbool stays true, so the black-key branches in the repaint loops below match every
		// black key.
		bool swutchbool = true;
		GetInput();

		// Repaints every key to plain white or black first; selection and hover colours are
		// layered on later in this frame.
		ResetHoveredKeys();

		Diagram.enabled = false;
		DiagramBG.enabled = false;

		if (inputTouching || inputEndTouching) {
			
			if (reviseButtonBound.Contains(inputPosition)) {
				// The diagram shows only while a touch rests on the revise button, since both
				// renderers were switched off just above.
				Diagram.enabled = true;
				DiagramBG.enabled = true;
			} else if (inputStartTouching && intervalButtonBound.Contains(inputPosition)) {
				// Toggles and submit act only on the first touching frame, so holding a finger on
				// a button flips or submits once.
				questionManager.IntervalQuestions = !questionManager.IntervalQuestions;
			} else if (inputStartTouching && scalesButtonBound.Contains(inputPosition)) {
				questionManager.NotesInScaleQuestions = !questionManager.NotesInScaleQuestions;
			} else if (inputStartTouching && relativeButtonBound.Contains(inputPosition)) {
				questionManager.relativeKeyQuestions = !questionManager.relativeKeyQuestions;
			} else if (inputStartTouching && submitButtonBound.Contains(inputPosition)) {
				Submit();
			} else {

				// Black keys are tested first because their rectangles sit over the white keys; a
				// hit on one skips the white-key pass, so a touch never selects both.
				bool blackKeyHit = false;
				for (int i = 0; i < keyBounds.Length; i ++) {
					if (IsBlackKey(i)) {
						if (keyBounds[i].Contains(inputPosition)) {
							// Unity converts the Transform to a bool that is true while the key
							// object exists.
							hoveredKey[i] = keys[i];
							blackKeyHit = true;
							if (inputEndTouching) {
								// Selection changes on release. nowSelected is read before
								// ResetSelectedKeys so that tapping the already selected key
								// clears it; for every type but NotesInScale, the reset leaves at
								// most one key selected.
								bool nowSelected = !selectedKeys[i];
								if (questionManager.question.type != QuestionManager.QuestionType.NotesInScale) {
									ResetSelectedKeys();
								}
								selectedKeys[i] = nowSelected;
							}
						}
					}
				}

				if (!blackKeyHit) {
					for (int i = 0; i < keyBounds.Length; i ++) {
						if (!IsBlackKey(i)) {
							if (keyBounds[i].Contains(inputPosition)) {
								hoveredKey[i] = keys[i];
								if (inputEndTouching) {
									bool nowSelected = !selectedKeys[i];
									if (questionManager.question.type != QuestionManager.QuestionType.NotesInScale) {
										ResetSelectedKeys();
									}
									selectedKeys[i] = nowSelected;
								}
							}
						}
					}
				}
			}
		}

		// Selected keys are coloured before hovered ones, so the hover colour wins on a key that
		// is both; black keys take the highlight blended 30% toward black.
		for (int i = 0; i < selectedKeys.Length; i ++) {
			if (selectedKeys[i]) {
				bool blackKey = IsBlackKey(i);
				if (blackKey == false) {
					keySprites[i].color = highlightColor;
				} else if (blackKey == swutchbool){
					keySprites[i].color = Color.Lerp(highlightColor, Color.black, 0.3f);
				}
			}
		}

		for (int i = 0; i < hoveredKey.Length; i ++) {
			if (hoveredKey[i]) {
				bool blackKey = IsBlackKey(i);
				if (blackKey == false) {
					keySprites[i].color = highlightColor;
				} else if (blackKey == swutchbool){
					keySprites[i].color = Color.Lerp(highlightColor, Color.black, 0.3f);
				}
			}
		}

		// Keeps at least one question type on, because NewQuestion keeps drawing types until it
		// finds an enabled one.
		if (!questionManager.NotesInScaleQuestions && !questionManager.IntervalQuestions && !questionManager.relativeKeyQuestions) {
			questionManager.IntervalQuestions = true;
		}

		if (questionManager.IntervalQuestions) {
			intervalButtonLabel.color = toggleOnColour;
		} else {
			intervalButtonLabel.color = toggleOffColour;
		}

		if (questionManager.NotesInScaleQuestions) {
			scalesButtonLabel.color = toggleOnColour;
		} else {
			scalesButtonLabel.color = toggleOffColour;
		}

		if (questionManager.relativeKeyQuestions) {
			relativeButtonLabel.color = toggleOnColour;
		} else {
			relativeButtonLabel.color = toggleOffColour;
		}
	}

	/// <summary>
	/// Indices 1, 3, 6, 8 and 10 are the black keys in the C-based layout; anything outside 0 to 11
	/// counts as white.
	/// </summary>
	public bool IsBlackKey(int i) {
		switch(i) {
			case 1:
			case 3:
			case 6:
			case 8:
			case 10:
				return true;

			case 0:
			case 2:
			case 4:
			case 5:
			case 7:
			case 9:
			case 11:
				return false;

			default:
				return false;
		}
	}

	private void AskQuestion() {
        questionManager.NewQuestion();
        questionText.text = questionManager.question.qStr;
    }

    private void GetInput() {
        // Only touches are read. inputTouching is true if any touch is still active; inputPosition
        // comes from the last touch in the list, converted to world space with z dropped.
        inputTouchingPrev = inputTouching;
        inputTouching = false;
        inputStartTouching = false;
        inputEndTouching = false;

        if (Input.touchCount > 0) {
            foreach (Touch touch in Input.touches) {
                // A touch that has ended or been canceled no longer counts as touching.
                if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled) {
                    inputTouching = true;
                }
                inputPosition = camera.ScreenToWorldPoint(touch.position);
            }
        }

        // Edges compare this frame with the state saved in inputTouchingPrev at the top.
        if (inputTouching && !inputTouchingPrev) {
            inputStartTouching = true;
        }

        // The end of a touch is seen in the frame of its release, at the position it ended on;
        // key selection happens here.
        if (!inputTouching && inputTouchingPrev) {
            inputEndTouching = true;
        }
    }

    private void Submit() {
    	// Order matters: the answer is checked before ResetSelectedKeys clears the array passed
    	// in, and hovers are cleared so the next question starts with plain keys.
    	ResetHoveredKeys();
    	confirmFlash.Flash(questionManager.CheckAwnser(selectedKeys));
        ResetSelectedKeys();
        AskQuestion();
    }

    /// <summary>
    /// Besides clearing the flags, this restores each key's base colour, which is what erases last
    /// frame's highlight.
    /// </summary>
    private void ResetHoveredKeys() {
    	for (int i = 0; i < hoveredKey.Length; i ++) {
    		hoveredKey[i] = false;
    		if (!IsBlackKey(i)) {
    			keySprites[i].color = Color.white;
    		}
    		else {
                keySprites[i].color = Color.black;
            }
    	}
    }

    /// <summary>
    /// Works like ResetHoveredKeys but for selections; when Update calls it mid-frame, the repaint
    /// loops afterwards restore the colour of whatever stays selected.
    /// </summary>
    private void ResetSelectedKeys() {
    	for (int i = 0; i < selectedKeys.Length; i ++) {
    		selectedKeys[i] = false;
    		if (!IsBlackKey(i)) {
    			keySprites[i].color = Color.white;
    		}
    		else {
                keySprites[i].color = Color.black;
            }
    	}
    }
}
