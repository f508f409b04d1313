using UnityEngine;

/// <summary>
/// Shows its frames in turn on its SpriteRenderer. With no play call it cycles through all of
/// them.
/// </summary>
public class MAnimatedSprite : MonoBehaviour {
	public delegate void Func(MAnimatedSprite target);
	public Sprite[] frames;

	private const float frameTime = 0.1f;
	private int[] sequence;
	private bool once;
	private Func onComplete;
	private int index;
	private float timer;
	private bool stopped;

	/// <summary>
	/// Shows the frames numbered, from 1, in frameNumbers in turn and calls onComplete after the
	/// last; with once set it then stops, otherwise the sequence starts again.
	/// </summary>
	public void play(int[] frameNumbers, bool once, Func onComplete) {
		sequence = frameNumbers;
		this.once = once;
		this.onComplete = onComplete;
		index = 0;
		timer = 0;
		stopped = false;
		show();
	}

	void Update () {
		if (stopped || frames == null || frames.Length == 0) {
			return;
		}
		timer += Time.deltaTime;
		if (timer < frameTime) {
			return;
		}
		timer -= frameTime;
		index++;
		int count = sequence != null ? sequence.Length : frames.Length;
		if (index >= count) {
			index = 0;
			if (once) {
				stopped = true;
			}
			if (onComplete != null) {
				onComplete(this);
			}
			if (stopped) {
				return;
			}
		}
		show();
	}

	private void show() {
		int frame = sequence != null ? sequence[index] - 1 : index;
		GetComponent<SpriteRenderer>().sprite = frames[frame];
	}
}
