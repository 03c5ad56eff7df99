/*
 * Plays a trumpet scene in which an animator and a coiling snake object run together. Init caches
 * the animator, the snake and the snake's starting local pose, so it must run before the other
 * methods. StartScene plays the animation and restarts the snake coroutine, which resets that pose
 * and spins the snake each frame. ResetScene returns the animation to idle and stops the spin.
 */
using UnityEngine;
using System.Collections;

public class SceneTrumpet : SceneLocket {

	private Animator anim;
	private Transform trumpet;
	private Transform snake;
	private Vector3 baseSnakePos;
	private Quaternion baseSnakeRot;

	public override void Init(){
		base.Init(); // Call base class Init()
		trumpet = transform.Find("Scene/trumpetholder");
		anim = transform.Find("Scene/trumpetholder/trumpetOld").GetComponent<Animator>();
		snake = transform.Find("Scene/centersnake");

		baseSnakePos = snake.localPosition;
		baseSnakeRot = snake.localRotation;
	}

	public override void ResetScene(){
		base.ResetScene(); // Call base class ResetScene()

		anim.Play("Idle");
		
		StopAllCoroutines();
	}

	public override void StartScene(){
		base.StartScene(); // Call base class StartScene()

		anim.Play("AnimPlay");

		StopAllCoroutines();
		StartCoroutine("moveSnake");
	}

	IEnumerator moveSnake(){

		// Clearing the trail stops a streak being drawn from the old pose to the reset pose.
		snake.GetComponentInChildren<TrailRenderer>().Clear();

		snake.localPosition = baseSnakePos;
		snake.localRotation = baseSnakeRot;

		while(true){
			// Pitch speed swings between plus and minus 240 degrees per second (for example +240
			// when the sine of Time.time times 5 is 1), so the snake rocks while yawing steadily
			// at 60 degrees per second.
			snake.Rotate(Vector3.right * Mathf.Sin(Time.time * 5) * 240.0f * Time.deltaTime);
			snake.Rotate(Vector3.up * Time.deltaTime * 60 );
			yield return null;
		}

	}
}
