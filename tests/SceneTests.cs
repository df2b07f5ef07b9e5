/*
 * Builds one Scene for each test, since xUnit creates a new class instance per test, then drives
 * it by name or point through Tap, Hold and Wait. The tests then check what MusicLearner exposes:
 * key colours and selection, toggle label colours, question type and text, flash colour and alpha,
 * and the diagram's visibility.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The jobs through the start's scene and touches. One class, so its tests share Input one at a time.
/// </summary>
public class SceneTests {

	private Scene scene = new Scene();

	private void Tap(string name) {
		scene.Tap(scene.places[name].position);
	}

	private Color Dark(Color c) {
		// Moves 30% of the way to black with alpha kept: (1, 0.8, 0, 1) becomes (0.7, 0.56, 0, 1).
		return Color.Lerp(c, Color.black, 0.3f);
	}

	[Fact]
	public void TouchHighlightsAKeyAndItsReleaseTogglesIt() {
		// While held, D is already highlighted but not yet selected. Selection flips on release.
		scene.Hold(scene.places["D"].position, () => {
			Assert.Equal(scene.learner.highlightColor, scene.KeyColor(2));
			Assert.False(scene.learner.selectedKeys[2]);
		});
		Assert.True(scene.learner.selectedKeys[2]);
		Assert.Equal(scene.learner.highlightColor, scene.KeyColor(2));
		Assert.Contains(scene.learner.highlightColor, scene.learner.highlightColors);

		Tap("D");
		Assert.False(scene.learner.selectedKeys[2]);
		Assert.Equal(Color.white, scene.KeyColor(2));
	}

	[Fact]
	public void BlackKeyWinsWhereItOverlapsAWhiteKey() {
		// The point is inside both D (x 1 to 2) and Db (x 0.7 to 1.3, y 1.6 to 4.0), yet only Db
		// is selected and drawn darker.
		scene.Tap(new Vector2(1.1f, 3.5f));
		Assert.Equal(new[] {false, true, false}, scene.learner.selectedKeys[0..3]);
		Assert.Equal(Dark(scene.learner.highlightColor), scene.KeyColor(1));
		Assert.Equal(Color.white, scene.KeyColor(2));
	}

	[Fact]
	public void TogglesChooseTypesAndOnlyAScaleQuestionKeepsSeveralKeys() {
		// Turning interval and relative off leaves only scales on.
		Tap("interval");
		Tap("relative");
		Assert.Equal(scene.learner.toggleOffColour, scene.learner.intervalButtonLabel.color);
		Assert.Equal(scene.learner.toggleOnColour, scene.learner.scalesButtonLabel.color);
		Tap("submit");
		Assert.Equal(QuestionManager.QuestionType.NotesInScale, scene.learner.questionManager.question.type);
		// A scale question keeps both taps selected.
		Tap("C");
		Tap("D");
		Assert.True(scene.learner.selectedKeys[0] && scene.learner.selectedKeys[2]);

		// With all three off, interval comes back on.
		Tap("scales");
		Assert.True(scene.learner.questionManager.IntervalQuestions);
		Assert.Equal(scene.learner.toggleOnColour, scene.learner.intervalButtonLabel.color);
		Tap("submit");
		// An interval question keeps only the last key tapped.
		Assert.StartsWith("A ", scene.learner.questionText.text);
		Tap("C");
		Tap("D");
		Assert.False(scene.learner.selectedKeys[0]);
		Assert.True(scene.learner.selectedKeys[2]);
	}

	[Fact]
	public void SubmitFlashesRightOrWrongClearsAndAsksAgain() {
		Assert.Equal(scene.learner.questionManager.question.qStr, scene.learner.questionText.text);
		bool[] answer = scene.learner.questionManager.question.awnser;
		for (int i = 0; i < 12; i ++) {
			if (answer[i]) {
				Tap(((QuestionManager.Note)i).ToString());
			}
		}
		// Blanking the text proves that submit writes the new question.
		scene.learner.questionText.text = "";
		Tap("submit");
		Assert.Equal("right", scene.FlashName());
		// An alpha just under 1 shows the flash already fading within the tap's frames.
		Assert.InRange(scene.FlashColor().a, 0.9f, 0.999f);
		Assert.DoesNotContain(true, scene.learner.selectedKeys);
		Assert.Equal(scene.learner.questionManager.question.qStr, scene.learner.questionText.text);
		Assert.NotEqual("", scene.learner.questionText.text);

		scene.Wait(200);
		Assert.Equal(0, scene.FlashColor().a);

		// No keys are selected now, so this submit must be wrong.
		Tap("submit");
		Assert.Equal("wrong", scene.FlashName());
	}

	[Fact]
	public void DiagramShowsOnlyWhileReviseIsHeld() {
		Assert.False(scene.learner.Diagram.enabled);
		scene.Hold(scene.places["revise"].position, () => {
			Assert.True(scene.learner.Diagram.enabled);
			Assert.True(scene.learner.DiagramBG.enabled);
		});
		Assert.False(scene.learner.Diagram.enabled);
		Assert.False(scene.learner.DiagramBG.enabled);
	}
}
