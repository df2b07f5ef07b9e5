/*
 * Draws many random questions from a freshly initialised QuestionManager and checks each one
 * against rules rebuilt here. Steps gives the semitones above the question's note that the answer
 * must hold, and the first test turns them into twelve flags mod 12 and compares them with awnser,
 * qStr and aStr. The other tests check that the type switches limit what is asked, and that
 * CheckAwnser accepts only an exact match.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

public class QuestionManagerTests {

	private static QuestionManager Manager() {
		QuestionManager manager = new QuestionManager();
		manager.Init();
		return manager;
	}

	/// <summary>
	/// The answer's semitones above the question's note, from the rule of each question type.
	/// </summary>
	private static int[] Steps(Question q) {
		switch (q.type) {
			case QuestionManager.QuestionType.RelativeKey:
				// Relative major is 9 semitones up (C major to A) and relative minor 3 up (A minor
				// to C).
				return q.key == QuestionManager.Key.Major ? new[] {9} : new[] {3};
			case QuestionManager.QuestionType.NotesInScale:
				// Major and natural minor scales, each counted from the question's note.
				return q.key == QuestionManager.Key.Major ? new[] {0, 2, 4, 5, 7, 9, 11} : new[] {0, 2, 3, 5, 7, 8, 10};
			default:
				// Interval questions: FifthUp is 7 semitones up, and any other interval is
				// expected 5 up, which lands on the same note as a fifth down.
				return q.interval == QuestionManager.QuestionInterval.FifthUp ? new[] {7} : new[] {5};
		}
	}

	[Fact]
	public void EveryAnswerFollowsTheRuleOfItsQuestion() {
		QuestionManager manager = Manager();
		HashSet<string> kinds = new HashSet<string>();
		// The questions are random, so 2000 draws make it very likely that all six kinds counted
		// below turn up.
		for (int n = 0; n < 2000; n ++) {
			manager.NewQuestion();
			Question q = manager.question;
			int note = (int)q.note;
			bool[] expected = new bool[12];
			foreach (int step in Steps(q)) {
				// Wraps into one octave: for note A (9) and relative major, 9 + 9 = 18, and 18 %
				// 12 = 6, which is Gb.
				expected[(note + step) % 12] = true;
			}
			Assert.Equal(expected, q.awnser);
			// The question text must contain one of the '_'-separated parts of the note's name,
			// followed by a space or a question mark.
			Assert.Contains(manager.noteNames[note].Split('_'), s => q.qStr.Contains(" " + s + " ") || q.qStr.Contains(" " + s + "?"));
			for (int i = 0; i < 12; i ++) {
				if (expected[i]) {
					Assert.Contains(manager.noteNames[i], q.aStr);
				}
			}
			// Six kinds means both intervals, plus both keys for each of the other two types.
			kinds.Add(q.type + (q.type == QuestionManager.QuestionType.Interval ? q.interval.ToString() : q.key.ToString()));
		}
		Assert.Equal(6, kinds.Count);
	}

	[Fact]
	public void OnlyTypesThatAreOnAreAsked() {
		foreach (QuestionManager.QuestionType only in new[] {QuestionManager.QuestionType.RelativeKey, QuestionManager.QuestionType.NotesInScale, QuestionManager.QuestionType.Interval}) {
			QuestionManager manager = Manager();
			// Exactly one switch is on in each pass.
			manager.relativeKeyQuestions = only == QuestionManager.QuestionType.RelativeKey;
			manager.NotesInScaleQuestions = only == QuestionManager.QuestionType.NotesInScale;
			manager.IntervalQuestions = only == QuestionManager.QuestionType.Interval;
			for (int n = 0; n < 100; n ++) {
				manager.NewQuestion();
				Assert.Equal(only, manager.question.type);
			}
		}
	}

	[Fact]
	public void CheckAwnserNeedsEveryKeyToMatch() {
		QuestionManager manager = Manager();
		manager.NewQuestion();
		// Cloned, so the edits below never change the question's own awnser.
		bool[] input = (bool[])manager.question.awnser.Clone();
		Assert.True(manager.CheckAwnser(input));

		// An answer has at least one key and at most seven, so both the true and the false
		// searches find an index. A missing key fails, and so does one extra key.
		int answered = System.Array.IndexOf(input, true);
		input[answered] = false;
		Assert.False(manager.CheckAwnser(input));

		input[answered] = true;
		input[System.Array.IndexOf(input, false)] = true;
		Assert.False(manager.CheckAwnser(input));
	}
}
