/*
 * Generates random music-theory questions together with the set of keys that answers them. Init
 * must run first to allocate the twelve-slot answer array in the question field. NewQuestion then
 * picks an enabled type, a root note and either a mode or an interval direction, builds the
 * question text, marks the correct indices in awnser and builds aStr from them. CheckAwnser
 * compares a caller's selection with awnser slot by slot. Note values double as indices, 0 for C
 * up to 11 for B.
 */
using UnityEngine;

public class QuestionManager {
	public const int SEMITONES_PER_OCTAVE = 12;
	/// <summary>
	/// The constants here are passed to Random.Range as exclusive upper bounds, so each must equal
	/// the number of values in QuestionType, Key or QuestionInterval.
	/// </summary>
	public const int NUMBER_OF_QUESTION_TYPES = 3;
	public const int NUMBER_OF_NOTES_IN_SCALE = 7;
	public const int NUMBER_OF_KEYS = 2;
	public const int NUMBER_OF_INTERVALS = 2;


	/// <summary>
	/// Struct field: Init and NewQuestion change it in place, and callers read type and qStr
	/// through it.
	/// </summary>
	public Question question;

	/// <summary>
	/// Flags toggled from the UI; at least one must be true when NewQuestion runs, or its type loop
	/// never ends.
	/// </summary>
	public bool relativeKeyQuestions = true;
	public bool NotesInScaleQuestions = true;
	public bool IntervalQuestions = true;

	/// <summary>
	/// Entries 0 and 1 phrase an upward fifth, entries 2 and 3 a downward one; a fifth up and a
	/// fourth down reach the same note name, so either wording fits one answer.
	/// </summary>
	public string[] intervalNames = new string[] {"5th up", "4th down", "5th down", "4th up"};
	/// <summary>
	/// One entry per semitone in Note order. Each entry holds two spellings split at the
	/// underscore, and the answer text uses the whole entry.
	/// </summary>
	public string[] noteNames = new string[] {"B#_C", "C#_Db", "D_D", "D#_Eb", "E_Fb", "E#_F", "F#_Gb", "G_G", "G#_Ab", "A_A", "A#_Bb", "B_Cb"};
	
	public enum QuestionType {
		RelativeKey,
		NotesInScale,
		Interval
	}

	public enum Note {
		C,					//B#
		Db,					//C#
		D,
		Eb,					//D#
		E,					//Fb
		F,					//E#
		Gb,					//F#
		G,
		Ab,					//G#
		A,
		Bb,					//A#
		B					//Cb
	}

	public enum Key {
		Major,
		Minor
	}

	public enum QuestionInterval {
		FifthUp,				// C->G
		FifthDown				// C->F
	}

	public void Init() {
		// Init is called on the field itself rather than a copy, so the allocated array stays in
		// question.
		question.Init(SEMITONES_PER_OCTAVE);
	}

	public void NewQuestion() {

		{
			// Redraws the type until it hits one whose flag is on; with only Interval enabled,
			// each draw has a one in three chance of ending the loop.
			bool typeEnabled = false;
			while (!typeEnabled) {
				// The int cast relies on QuestionType's default values 0, 1 and 2.
				question.type = (QuestionType)Random.Range(0, NUMBER_OF_QUESTION_TYPES);
				if (question.type == QuestionType.RelativeKey && relativeKeyQuestions) typeEnabled = true;
				if (question.type == QuestionType.NotesInScale && NotesInScaleQuestions) typeEnabled = true;
				if (question.type == QuestionType.Interval && IntervalQuestions) typeEnabled = true;
			}
		}
		// The int Random.Range excludes its upper bound, giving 0 to 11.
		question.note = (Note)Random.Range(0, SEMITONES_PER_OCTAVE);
		// Only the field the chosen type uses is redrawn; the other keeps its value from an
		// earlier question.
		switch (question.type) {
			case QuestionType.RelativeKey:
			case QuestionType.NotesInScale:
				question.key = (Key)Random.Range(0, NUMBER_OF_KEYS);
				break;
			
			case QuestionType.Interval:
				question.interval = (QuestionInterval)Random.Range(0, NUMBER_OF_INTERVALS);
				break;
		}

		switch (question.type) {
			case QuestionType.NotesInScale:
				switch (question.key) {
					case Key.Major:
						// Split gives two spellings, and a random one is shown: C#_Db yields C# or
						// Db, while D_D yields D either way.
						question.qStr = "The " + noteNames[(int)question.note].Split('_')[Random.Range(0, 2)] + " major scale?";
						break;
					case Key.Minor:
						question.qStr = "The " + noteNames[(int)question.note].Split('_')[Random.Range(0, 2)] + " minor scale?";
						break;
				}
				break;
			
			case QuestionType.RelativeKey:
				switch (question.key) {
					case Key.Major:
						// Major roots ask for the relative minor and minor roots for the relative
						// major, matching the answer tables below.
						question.qStr = "Relative minor of " + noteNames[(int)question.note].Split('_')[Random.Range(0, 2)] + " major?";
						break;
					case Key.Minor:
						question.qStr = "Relative major of " + noteNames[(int)question.note].Split('_')[Random.Range(0, 2)] + " minor?";
						break;
				}
				break;

			case QuestionType.Interval:
				switch (question.interval) {
					case QuestionInterval.FifthUp:
						// FifthUp shows entry 0 or 1, and FifthDown adds 2 to show entry 2 or 3.
						question.qStr = "A " + intervalNames[Random.Range(0, 2)] + " from " + noteNames[(int)question.note].Split('_')[Random.Range(0, 2)] + "?";
						break;

					case QuestionInterval.FifthDown:
						question.qStr = "A " + intervalNames[Random.Range(0, 2) + 2] + " from " + noteNames[(int)question.note].Split('_')[Random.Range(0, 2)] + "?";
						break;
				}
				break;
		}

		// Reset awnsers to false
		for (int i = 0; i < question.awnser.Length; i ++) {
			// The same array is reused for every question, so the marks from the last one must go
			// before the new ones are set.
			question.awnser[i] = false;
		}

		// Every answer marks the root plus fixed semitone offsets, taken modulo 12.
		switch (question.type) {
			case QuestionType.RelativeKey:
				switch (question.key) {
					case Key.Major:
						// The relative minor sits 9 semitones above the major root: C (0) gives A
						// (9), and Eb (3) gives 12 mod 12 = 0, C.
						switch (question.note) {
							case Note.C:
								question.awnser[9] = true;		// A
								break;
							case Note.Db:
								question.awnser[10] = true;		// Bb
								break;
							case Note.D:
								question.awnser[11] = true;		// B
								break;
							case Note.Eb:
								question.awnser[0] = true;		// C
								break;
							case Note.E:
								question.awnser[1] = true;		// C#
								break;
							case Note.F:
								question.awnser[2] = true;		// D
								break;
							case Note.Gb:
								question.awnser[3] = true;		// Eb
								break;
							case Note.G:
								question.awnser[4] = true;		// E
								break;
							case Note.Ab:
								question.awnser[5] = true;		// F
								break;
							case Note.A:
								question.awnser[6] = true;		// F#
								break;
							case Note.Bb:
								question.awnser[7] = true;		// G
								break;
							case Note.B:
								question.awnser[8] = true;		// G#
								break;
						}
						break;
					case Key.Minor:
						// The relative major sits 3 semitones above the minor root: C (0) gives Eb
						// (3), and A (9) gives 12 mod 12 = 0, C.
						switch (question.note) {
							case Note.C:
								question.awnser[3] = true;		// Eb
								break;
							case Note.Db:
								question.awnser[4] = true;		// E
								break;
							case Note.D:
								question.awnser[5] = true;		// F
								break;
							case Note.Eb:
								question.awnser[6] = true;		// F#
								break;
							case Note.E:
								question.awnser[7] = true;		// G
								break;
							case Note.F:
								question.awnser[8] = true;		// G#
								break;
							case Note.Gb:
								question.awnser[9] = true;		// A
								break;
							case Note.G:
								question.awnser[10] = true;		// Bb
								break;
							case Note.Ab:
								question.awnser[11] = true;		// B
								break;
							case Note.A:
								question.awnser[0] = true;		// C
								break;
							case Note.Bb:
								question.awnser[1] = true;		// C#
								break;
							case Note.B:
								question.awnser[2] = true;		// D
								break;
						}
						break;
				}
				break;

			case QuestionType.NotesInScale:
				switch (question.key) {
					case Key.Major:
						// A major scale marks the root plus 0, 2, 4, 5, 7, 9 and 11 semitones
						// modulo 12; D (2) gives 2, 4, 6, 7, 9, 11 and 1, so seven keys must be
						// selected.
						switch (question.note) {
							case Note.C:
								question.awnser[0] = true;
								question.awnser[2] = true;
								question.awnser[4] = true;
								question.awnser[5] = true;
								question.awnser[7] = true;
								question.awnser[9] = true;
								question.awnser[11] = true;
								break;
							case Note.Db:
								question.awnser[1] = true;
								question.awnser[3] = true;
								question.awnser[5] = true;
								question.awnser[6] = true;
								question.awnser[8] = true;
								question.awnser[10] = true;
								question.awnser[0] = true;
								break;
							case Note.D:
								question.awnser[2] = true;
								question.awnser[4] = true;
								question.awnser[6] = true;
								question.awnser[7] = true;
								question.awnser[9] = true;
								question.awnser[11] = true;
								question.awnser[1] = true;
								break;
							case Note.Eb:
								question.awnser[3] = true;
								question.awnser[5] = true;
								question.awnser[7] = true;
								question.awnser[8] = true;
								question.awnser[10] = true;
								question.awnser[0] = true;
								question.awnser[2] = true;
								break;
							case Note.E:
								question.awnser[4] = true;
								question.awnser[6] = true;
								question.awnser[8] = true;
								question.awnser[9] = true;
								question.awnser[11] = true;
								question.awnser[1] = true;
								question.awnser[3] = true;
								break;
							case Note.F:
								question.awnser[5] = true;
								question.awnser[7] = true;
								question.awnser[9] = true;
								question.awnser[10] = true;
								question.awnser[0] = true;
								question.awnser[2] = true;
								question.awnser[4] = true;
								break;
							case Note.Gb:
								question.awnser[6] = true;
								question.awnser[8] = true;
								question.awnser[10] = true;
								question.awnser[11] = true;
								question.awnser[1] = true;
								question.awnser[3] = true;
								question.awnser[5] = true;
								break;
							case Note.G:
								question.awnser[7] = true;
								question.awnser[9] = true;
								question.awnser[11] = true;
								question.awnser[0] = true;
								question.awnser[2] = true;
								question.awnser[4] = true;
								question.awnser[6] = true;
								break;
							case Note.Ab:
								question.awnser[8] = true;
								question.awnser[10] = true;
								question.awnser[0] = true;
								question.awnser[1] = true;
								question.awnser[3] = true;
								question.awnser[5] = true;
								question.awnser[7] = true;
								break;
							case Note.A:
								question.awnser[9] = true;
								question.awnser[11] = true;
								question.awnser[1] = true;
								question.awnser[2] = true;
								question.awnser[4] = true;
								question.awnser[6] = true;
								question.awnser[8] = true;
								break;
							case Note.Bb:
								question.awnser[10] = true;
								question.awnser[0] = true;
								question.awnser[2] = true;
								question.awnser[3] = true;
								question.awnser[5] = true;
								question.awnser[7] = true;
								question.awnser[9] = true;
								break;
							case Note.B:
								question.awnser[11] = true;
								question.awnser[1] = true;
								question.awnser[3] = true;
								question.awnser[4] = true;
								question.awnser[6] = true;
								question.awnser[8] = true;
								question.awnser[10] = true;
								break;
						}
						break;
					case Key.Minor:
						// A minor scale marks the root plus 0, 2, 3, 5, 7, 8 and 10 semitones
						// modulo 12; D (2) gives 2, 4, 5, 7, 9, 10 and 0.
						switch (question.note) {
							case Note.C:
								question.awnser[0] = true;
								question.awnser[2] = true;
								question.awnser[3] = true;
								question.awnser[5] = true;
								question.awnser[7] = true;
								question.awnser[8] = true;
								question.awnser[10] = true;
								break;
							case Note.Db:
								question.awnser[1] = true;
								question.awnser[3] = true;
								question.awnser[4] = true;
								question.awnser[6] = true;
								question.awnser[8] = true;
								question.awnser[9] = true;
								question.awnser[11] = true;
								break;
							case Note.D:
								question.awnser[2] = true;
								question.awnser[4] = true;
								question.awnser[5] = true;
								question.awnser[7] = true;
								question.awnser[9] = true;
								question.awnser[10] = true;
								question.awnser[0] = true;
								break;
							case Note.Eb:
								question.awnser[3] = true;
								question.awnser[5] = true;
								question.awnser[6] = true;
								question.awnser[8] = true;
								question.awnser[10] = true;
								question.awnser[11] = true;
								question.awnser[1] = true;
								break;
							case Note.E:
								question.awnser[4] = true;
								question.awnser[6] = true;
								question.awnser[7] = true;
								question.awnser[9] = true;
								question.awnser[11] = true;
								question.awnser[0] = true;
								question.awnser[2] = true;
								break;
							case Note.F:
								question.awnser[5] = true;
								question.awnser[7] = true;
								question.awnser[8] = true;
								question.awnser[10] = true;
								question.awnser[0] = true;
								question.awnser[1] = true;
								question.awnser[3] = true;
								break;
							case Note.Gb:
								question.awnser[6] = true;
								question.awnser[8] = true;
								question.awnser[9] = true;
								question.awnser[11] = true;
								question.awnser[1] = true;
								question.awnser[2] = true;
								question.awnser[4] = true;
								break;
							case Note.G:
								question.awnser[7] = true;
								question.awnser[9] = true;
								question.awnser[10] = true;
								question.awnser[0] = true;
								question.awnser[2] = true;
								question.awnser[3] = true;
								question.awnser[5] = true;
								break;
							case Note.Ab:
								question.awnser[8] = true;
								question.awnser[10] = true;
								question.awnser[11] = true;
								question.awnser[1] = true;
								question.awnser[3] = true;
								question.awnser[4] = true;
								question.awnser[6] = true;
								break;
							case Note.A:
								question.awnser[9] = true;
								question.awnser[11] = true;
								question.awnser[0] = true;
								question.awnser[2] = true;
								question.awnser[4] = true;
								question.awnser[5] = true;
								question.awnser[7] = true;
								break;
							case Note.Bb:
								question.awnser[10] = true;
								question.awnser[0] = true;
								question.awnser[1] = true;
								question.awnser[3] = true;
								question.awnser[5] = true;
								question.awnser[6] = true;
								question.awnser[8] = true;
								break;
							case Note.B:
								question.awnser[11] = true;
								question.awnser[1] = true;
								question.awnser[2] = true;
								question.awnser[4] = true;
								question.awnser[6] = true;
								question.awnser[7] = true;
								question.awnser[9] = true;
								break;
						}
						break;
				}
				break;

			case QuestionType.Interval:
				switch (question.interval) {
					case QuestionInterval.FifthUp:
						// Up a fifth is 7 semitones modulo 12: F (5) gives 12 mod 12 = 0, C.
						switch (question.note) {
							case Note.C:
								// Index is the note plus 7 semitones modulo 12: C (0) gives G (7).
								question.awnser[7] = true; // G
								break;
							case Note.Db:
								question.awnser[8] = true; // G#
								break;
							case Note.D:
								question.awnser[9] = true; // A
								break;
							case Note.Eb:
								question.awnser[10] = true; // A#
								break;
							case Note.E:
								question.awnser[11] = true; // B
								break;
							case Note.F:
								question.awnser[0] = true; // C
								break;
							case Note.Gb:
								question.awnser[1] = true; // C#
								break;
							case Note.G:
								question.awnser[2] = true; // D
								break;
							case Note.Ab:
								question.awnser[3] = true; // D#
								break;
							case Note.A:
								question.awnser[4] = true; // E
								break;
							case Note.Bb:
								question.awnser[5] = true; // F
								break;
							case Note.B:
								question.awnser[6] = true; // F#
								break;
						}
						break;

					case QuestionInterval.FifthDown:
						// Down a fifth is 5 semitones up modulo 12: G (7) gives 12 mod 12 = 0, C.
						switch (question.note) {
							case Note.C:
								question.awnser[5] = true; // F
								break;
							case Note.Db:
								question.awnser[6] = true; // F#
								break;
							case Note.D:
								question.awnser[7] = true; // G
								break;
							case Note.Eb:
								question.awnser[8] = true; // G#
								break;
							case Note.E:
								question.awnser[9] = true; // A
								break;
							case Note.F:
								question.awnser[10] = true; // A#
								break;
							case Note.Gb:
								question.awnser[11] = true; // B
								break;
							case Note.G:
								question.awnser[0] = true; // C
								break;
							case Note.Ab:
								question.awnser[1] = true; // C#
								break;
							case Note.A:
								question.awnser[2] = true; // D
								break;
							case Note.Bb:
								question.awnser[3] = true; // D#
								break;
							case Note.B:
								question.awnser[4] = true; // E
								break;
						}
						break;
				}
				break;
		}

		// Lists the full entry of each marked index, lowest first, then for RelativeKey appends
		// the answer's mode; the relative question for C major gives "A_A minor".
		question.aStr = string.Empty;
		for (int i = 0; i < question.awnser.Length; i ++) {
			if (question.awnser[i]) {
				question.aStr += noteNames[i] + " ";
			}
		}

		if (question.type == QuestionType.RelativeKey) {
			switch (question.key) {
				case Key.Major:
					question.aStr += "minor";
					break;

				case Key.Minor:
					question.aStr += "major";
					break;
			}
		}
	}

	/// <summary>
	/// Returns true only if every slot of input equals the matching awnser slot, so one extra or
	/// missing key fails; the loop stops at the first mismatch. input must not be longer than
	/// awnser, which has twelve slots after Init.
	/// </summary>
	public bool CheckAwnser(bool[] input) {
		bool correct = true;
		for (int i = 0; i < input.Length; i ++) {
			if (input[i] != question.awnser[i]) {
				correct = false;
				break;
			}
		}
		return correct;
	}
}

/// <summary>
/// Holds one question's state. Because this is a struct, copies share the awnser array only through
/// the same reference; Init must run on the stored instance before awnser is indexed.
/// </summary>
public struct Question {
	public QuestionManager.QuestionType type;
	public QuestionManager.QuestionInterval interval;
	public QuestionManager.Note note;
	public QuestionManager.Key key;
	public bool[] awnser;
	public string qStr; // Question String
	public string aStr; // Awnser String

	/// <summary>
	/// Allocates the answer slots, one per semitone when QuestionManager.Init calls it, and empties
	/// both strings.
	/// </summary>
	public void Init(int awnserArrayLength) {
		awnser = new bool[awnserArrayLength];
		qStr = string.Empty;
		aStr = string.Empty;
	}
}
