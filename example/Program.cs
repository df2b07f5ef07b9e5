// The start: builds the scene, then reads one touch a line from standard input and prints what the
// screen would show after it.
using System;
using System.Globalization;
using UnityEngine;

// Constructing the scene runs Awake, Start and the first frame, so the first printed screen
// already shows a question.
Scene scene = new Scene();
Console.WriteLine(scene.Screen() + "\n");
string line;
while ((line = Console.ReadLine()) != null) {
	string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (words.Length == 0) {
		continue;
	}
	Transform place = null;
	float x = 0, y = 0;
	int frames = 0;
	// Runs only for two-word tap or hold lines, and it runs first so that the branches below can
	// use place. A two-word line such as "tap 1.5" is looked up as a name and reported unknown.
	if ((words[0] == "tap" || words[0] == "hold") && words.Length == 2 && !scene.places.TryGetValue(words[1], out place)) {
		Console.WriteLine("unknown name: " + words[1] + " (keys C Db D Eb E F Gb G Ab A Bb B; submit revise interval scales relative)");
	} else if (words[0] == "tap" && words.Length == 2) {
		scene.Tap(place.position);
		Console.WriteLine(scene.Screen());
	} else if (words[0] == "tap" && words.Length == 3 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x) && float.TryParse(words[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y)) {
		scene.Tap(new Vector2(x, y));
		Console.WriteLine(scene.Screen());
	} else if (words[0] == "hold" && words.Length == 2) {
		// The callback prints while the finger is still down, and the next line prints after
		// release.
		scene.Hold(place.position, () => Console.WriteLine("(held)\n" + scene.Screen()));
		Console.WriteLine("(released)\n" + scene.Screen());
	} else if (words[0] == "wait" && words.Length == 2 && int.TryParse(words[1], out frames) && frames >= 0) {
		scene.Wait(frames);
		Console.WriteLine(scene.Screen());
	} else {
		Console.WriteLine("skipped: " + line + " (lines: tap NAME, tap X Y, hold NAME, wait N)");
	}
	Console.WriteLine();
}
