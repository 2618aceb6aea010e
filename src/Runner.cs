/*
 * Controls the player in the two-lane run. InputHandler input switches lanes. The Animator's
 * "state" integer shows idle (0), running (1) or dead (2). A countdown drives temporary
 * invincibility. Setting IsDead to true plays a sound and calls onDead, which PaokuMainGame
 * handles.
 */
using DG.Tweening;
using System;
using UnityEngine;
using UnityEngine.UI;

public class Runner : MonoBehaviour
{
	[SerializeField]
	private Transform leftPos;

	[SerializeField]
	private Transform rightPos;

	[SerializeField]
	private InputHandler handler;

	[SerializeField]
	private Animator ani;

	[SerializeField]
	private PaokuMainGame paokuMainGame;

	[SerializeField]
	private Image image;

	private const float FreezeTime = 0.1f;

	private float freezeTime;

	private bool leftRight;

	public Action onDead;

	private bool isDead;

	private float inviTime;

	private void Start()
	{
		handler.move = Move;
		base.transform.position = leftPos.position;
	}

	private void OnTriggerEnter2D(Collider2D collision)
	{
	}

	public void Pause()
	{
		ani.SetInteger("state", 0);
	}

	public void Run()
	{
		ani.SetInteger("state", 1);
	}

	public bool Invi
	{
		get
		{
			return inviTime > 0f;
		}
		set
		{
			if (value)
			{
				// Lasts three seconds of unpaused time, counted down in Update.
				inviTime = 3f;
				ani.SetBool("invi", value: true);
			}
			else
			{
				inviTime = 0f;
				ani.SetBool("invi", value: false);
			}
		}
	}

	public bool IsDead
	{
		get
		{
			return isDead;
		}
		set
		{
			isDead = value;
			if (isDead)
			{
				SingleTonBase<AudioController>.Instance.SoundPlay("Audio/game_1_siwang", 0.8f);
				ani.SetInteger("state", 2);
				onDead?.Invoke();
			}
			else if (!paokuMainGame.IsStart)
			{
				ani.SetInteger("state", 0);
			}
			else
			{
				ani.SetInteger("state", 1);
			}
		}
	}

	private void Move()
	{
		// Moves are ignored while paused, before a run starts, or within 0.1 seconds of the last
		// move.
		if (paokuMainGame.Pause || !paokuMainGame.IsStart || freezeTime > 0f)
		{
			return;
		}
		SingleTonBase<AudioController>.Instance.SoundPlay("Audio/game_1_yidong", 0.8f);
		freezeTime = 0.1f;
		// leftRight is false in the left lane, matching Start. Each move flips it and tweens to
		// the other lane in 0.05 seconds.
		if (leftRight)
		{
			leftRight = false;
			base.transform.DOMove(leftPos.position, 0.05f);
		}
		else
		{
			leftRight = true;
			base.transform.DOMove(rightPos.position, 0.05f);
		}
	}

	private void Update()
	{
		// freezeTime keeps dropping below zero while idle, which only means moves are allowed.
		freezeTime -= Time.deltaTime;
		if (!paokuMainGame.Pause && inviTime > 0f)
		{
			inviTime -= Time.deltaTime;
			if (inviTime <= 0f)
			{
				Invi = false;
			}
		}
	}
}
