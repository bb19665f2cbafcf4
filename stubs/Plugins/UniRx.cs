// Stand-in for UniRx (Observable.Return, Observable.Delay, Subscribe): hands on to System.Reactive,
// with a scheduler that the frame loop advances, so callbacks run on the loop.
using System;
using System.Reactive.Concurrency;
using UnityEngine;

namespace UniRx {
	public static partial class Observable {
		// virtual time advanced by one frame's time on each frame
		internal static HistoricalScheduler FrameScheduler = new HistoricalScheduler();
		static Observable() {
			EngineLoop.OnFrame += () => FrameScheduler.AdvanceBy(TimeSpan.FromSeconds(EngineLoop.FrameTime));
			EngineLoop.ResetHook += () => FrameScheduler = new HistoricalScheduler();
		}
		public static IObservable<T> Return<T>(T value) { return System.Reactive.Linq.Observable.Return(value); }
		public static IObservable<T> Delay<T>(this IObservable<T> source, TimeSpan dueTime) {
			return System.Reactive.Linq.Observable.Delay(source, dueTime, FrameScheduler);
		}
	}

	public static partial class ObservableExtensions {
		public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) { return source.Subscribe(new Observer<T>(onNext)); }
		class Observer<T> : IObserver<T> {
			readonly Action<T> next;
			public Observer(Action<T> next) { this.next = next; }
			public void OnNext(T value) {
				try { next(value); } catch (Exception e) { Debug.LogException(e); }
			}
			public void OnError(Exception error) { Debug.LogException(error); }
			public void OnCompleted() { }
		}
	}
}
