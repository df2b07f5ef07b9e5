// Plays the Unity engine's part: builds the scene that the engine would load, calls Awake, Start and
// Update, hands in the touches and reads back what the screen would show. Art is left blank.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// places maps each note name and button name to its Transform, which Program and the tests use to
/// touch things by name.
/// </summary>
public class Scene {

	public MusicLearner learner;
	public ConfirmFlash confirmFlash;
	public Dictionary<string, Transform> places = new Dictionary<string, Transform>();

	/// <summary>
	/// Objects whose MonoBehaviours get Awake, Start and Update, in list order: the learner runs
	/// before the flash in every frame.
	/// </summary>
	private List<GameObject> scripted = new List<GameObject>();

	public Scene() {
		GameObject learnerObject = new GameObject("MusicLearner");
		learner = learnerObject.AddComponent<MusicLearner>();
		learner.camera = new GameObject("Camera").AddComponent<Camera>();
		learner.questionText = new GameObject("Question").AddComponent<Text>();

		// One octave: white keys one unit wide side by side, black keys narrower and higher,
		// centred on the edge between the two white keys they overlap.
		float white = 0;
		// Worked layout: C is centred at x 0.5 and white becomes 1, Db at x 1 on the C/D edge, D
		// at 1.5. Whites span y 0 to 4 and blacks y 1.6 to 4.0.
		for (int i = 0; i < QuestionManager.SEMITONES_PER_OCTAVE; i ++) {
			string note = ((QuestionManager.Note)i).ToString();
			GameObject key = new GameObject(note);
			key.AddComponent<SpriteRenderer>();
			if (learner.IsBlackKey(i)) {
				key.transform.position = new Vector3(white, 2.8f, 0);
				key.transform.localScale = new Vector3(0.6f, 2.4f, 1);
			} else {
				key.transform.position = new Vector3(white + 0.5f, 2, 0);
				key.transform.localScale = new Vector3(1, 4, 1);
				white ++;
			}
			// Fills the learner's public field key_ plus the note name, such as key_Db. GetField
			// returns null for a missing field, so SetValue then throws.
			typeof(MusicLearner).GetField("key_" + note).SetValue(learner, key.transform);
			places[note] = key.transform;
		}

		// Buttons sit at y 6, above the keys, centred at x 1, 3, 5, 7 and 9, each 1.8 wide, which
		// leaves 0.2 gaps.
		learner.submitButton = Button("submit", 1);
		learner.reviseButton = Button("revise", 3);
		learner.intervalButton = Button("interval", 5);
		learner.scalesButton = Button("scales", 7);
		learner.relativeButton = Button("relative", 9);
		// Labels share their button's object, and Toggle reads their colour to report on or off.
		learner.intervalButtonLabel = learner.intervalButton.gameObject.AddComponent<Text>();
		learner.scalesButtonLabel = learner.scalesButton.gameObject.AddComponent<Text>();
		learner.relativeButtonLabel = learner.relativeButton.gameObject.AddComponent<Text>();
		learner.toggleOnColour = new Color(0, 0, 0, 1);
		learner.toggleOffColour = new Color(0.6f, 0.6f, 0.6f, 1);
		learner.highlightColors = new Color[] {new Color(1, 0.8f, 0, 1), new Color(0, 0.7f, 1, 1), new Color(1, 0.4f, 0.7f, 1)};

		learner.Diagram = new GameObject("Diagram").AddComponent<SpriteRenderer>();
		learner.DiagramBG = new GameObject("DiagramBG").AddComponent<SpriteRenderer>();

		GameObject flashObject = new GameObject("ConfirmFlash");
		flashObject.AddComponent<SpriteRenderer>();
		confirmFlash = flashObject.AddComponent<ConfirmFlash>();
		confirmFlash.rightColor = new Color(0, 1, 0, 1);
		confirmFlash.wrongColor = new Color(1, 0, 0, 1);
		learner.confirmFlash = confirmFlash;

		scripted.Add(learnerObject);
		scripted.Add(flashObject);
		// Every Awake finishes before any Start, as in the engine, so a Start can use what another
		// object's Awake set.
		foreach (GameObject o in scripted) {
			o.SendMessage("Awake");
		}
		foreach (GameObject o in scripted) {
			o.SendMessage("Start");
		}
		// The engine runs the first frame before anything is shown.
		Frame();
	}

	private Transform Button(string name, float x) {
		Transform button = new GameObject(name).transform;
		button.position = new Vector3(x, 6, 0);
		button.localScale = new Vector3(1.8f, 1, 1);
		places[name] = button;
		return button;
	}

	/// <summary>
	/// Input is static, so every Update in this frame sees the same touches. With no arguments the
	/// frame has no touch.
	/// </summary>
	public void Frame(params Touch[] touches) {
		Input.touches = touches;
		foreach (GameObject o in scripted) {
			o.SendMessage("Update");
		}
	}

	private static Touch Finger(TouchPhase phase, Vector2 at) {
		return new Touch {phase = phase, position = at};
	}

	/// <summary>
	/// The last empty frame lets scripts see the frame after release with no finger down.
	/// </summary>
	public void Tap(Vector2 at) {
		Frame(Finger(TouchPhase.Began, at));
		Frame(Finger(TouchPhase.Ended, at));
		Frame();
	}

	/// <summary>
	/// Keeps the touch down for a few frames, calls whileHeld, then lets go.
	/// </summary>
	public void Hold(Vector2 at, System.Action whileHeld) {
		Frame(Finger(TouchPhase.Began, at));
		// Three stationary frames stand for a held finger.
		for (int i = 0; i < 3; i ++) {
			Frame(Finger(TouchPhase.Stationary, at));
		}
		whileHeld();
		Frame(Finger(TouchPhase.Ended, at));
		Frame();
	}

	public void Wait(int frames) {
		for (int i = 0; i < frames; i ++) {
			Frame();
		}
	}

	public Color KeyColor(int i) {
		return places[((QuestionManager.Note)i).ToString()].GetComponent<SpriteRenderer>().color;
	}

	public Color FlashColor() {
		return confirmFlash.GetComponent<SpriteRenderer>().color;
	}

	/// <summary>
	/// Which of ConfirmFlash's colours the flash shows, whatever its alpha.
	/// </summary>
	public string FlashName() {
		Color flash = FlashColor();
		// Alpha is forced to 1 because both set colours have alpha 1, so a fading (1, 0, 0, 0.4)
		// still reads as wrong.
		Color shown = new Color(flash.r, flash.g, flash.b, 1);
		return shown.Equals(confirmFlash.rightColor) ? "right" : shown.Equals(confirmFlash.wrongColor) ? "wrong" : "none";
	}

	public string Screen() {
		List<string> keys = new List<string>();
		for (int i = 0; i < QuestionManager.SEMITONES_PER_OCTAVE; i ++) {
			// A key counts as highlighted whenever its colour differs from its resting black or
			// white, darkened tints included.
			if (!KeyColor(i).Equals(learner.IsBlackKey(i) ? Color.black : Color.white)) {
				keys.Add(((QuestionManager.Note)i).ToString());
			}
		}
		return "question: " + learner.questionText.text
			+ "\nhighlighted keys: " + (keys.Count == 0 ? "none" : string.Join(" ", keys))
			+ "\ninterval " + Toggle(learner.intervalButtonLabel) + ", scales " + Toggle(learner.scalesButtonLabel) + ", relative " + Toggle(learner.relativeButtonLabel)
			+ "\ndiagram " + (learner.Diagram.enabled ? "shown" : "hidden")
			+ "\nflash " + FlashName() + ", alpha " + FlashColor().a.ToString("0.000", System.Globalization.CultureInfo.InvariantCulture);
	}

	private string Toggle(Text label) {
		// Only an exact match with toggleOnColour is on.
		return label.color.Equals(learner.toggleOnColour) ? "on" : "off";
	}
}
