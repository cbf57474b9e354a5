// A small working replacement of Thread Ninja (CielaSpike). This host has one thread, so the
// routine runs as an ordinary coroutine and the jumps between threads are passed over.
using System.Collections;
using UnityEngine;

namespace CielaSpike
{
	public static class Ninja
	{
		public static readonly object JumpToUnity = new object();
		public static readonly object JumpBack = new object();
	}

	public static class ThreadNinjaMonoBehaviourExtensions
	{
		public static void StartCoroutineAsync(this MonoBehaviour behaviour, IEnumerator routine)
		{
			behaviour.StartCoroutine(OnOneThread(routine));
		}

		static IEnumerator OnOneThread(IEnumerator routine)
		{
			while (routine.MoveNext())
				if (routine.Current != Ninja.JumpToUnity && routine.Current != Ninja.JumpBack) yield return routine.Current;
		}
	}
}
