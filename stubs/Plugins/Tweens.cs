// Stand-in for iTween (MoveTo with "x"/"y"/"z", "time", "isLocal"; Hash) moving objects on the frame
// loop, and the DOTween (DG.Tweening) and Stans Assets (SA.Common.Animation) namespaces that the
// scripts import without calling.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public partial class iTween : MonoBehaviour {
	class Move { public GameObject target; public Vector3 from, to; public float time, elapsed; public bool local; }
	static readonly List<Move> moves = new List<Move>();
	static iTween() { EngineLoop.OnFrame += Tick; EngineLoop.ResetHook += moves.Clear; }

	public static Hashtable Hash(params object[] args) {
		Hashtable h = new Hashtable();
		for (int i = 0; i + 1 < args.Length; i += 2) h[args[i]] = args[i + 1];
		return h;
	}
	public static void MoveTo(GameObject target, Hashtable args) {
		bool local = args.ContainsKey("isLocal") && (bool)args["isLocal"];
		Vector3 from = local ? target.transform.localPosition : target.transform.position;
		Vector3 to = from;
		if (args.ContainsKey("x")) to.x = Convert.ToSingle(args["x"]);
		if (args.ContainsKey("y")) to.y = Convert.ToSingle(args["y"]);
		if (args.ContainsKey("z")) to.z = Convert.ToSingle(args["z"]);
		float time = args.ContainsKey("time") ? Convert.ToSingle(args["time"]) : 1f;
		moves.RemoveAll(m => m.target == target);
		moves.Add(new Move { target = target, from = from, to = to, time = time, local = local });
	}
	static void Tick() {
		foreach (Move m in moves.ToArray()) {
			m.elapsed += Time.deltaTime;
			if (m.target == null) { moves.Remove(m); continue; }
			// The object moves at an even pace from start to end. iTween eases by default with
			// easeOutExpo and reads keys such as easetype, delay and oncomplete, which this stub
			// ignores.
			Vector3 p = Vector3.Lerp(m.from, m.to, m.time <= 0f ? 1f : m.elapsed / m.time);
			if (m.local) m.target.transform.localPosition = p; else m.target.transform.position = p;
			if (m.elapsed >= m.time) moves.Remove(m);
		}
	}
}

namespace DG.Tweening {
	public enum Ease { Linear }
}
namespace SA.Common.Animation {
	public enum EaseType { linear }
}
