/*
 * Base component that writes a polled value into a Text. Subclasses supply GetCurrentValue. The
 * text refreshes on enable, and in LateUpdate only when IsDifferentValue, which uses CompareTo by
 * default, reports a change.
 */
namespace FMod {
	using UnityEngine;
	using System;
	using UnityEngine.UI;

	public abstract class ValueDisplayer<T> : MonoBehaviour where T : IComparable {
		[SerializeField] private Text text;

		protected abstract T GetCurrentValue();

		protected virtual string GetString(T value) {
			return value.ToString();
		}

		protected virtual bool IsDifferentValue(T oldValue, T newValue) {
			return oldValue.CompareTo(newValue) != 0;
		}

		private T lastValue;

		public void OnEnable() {
			lastValue = GetCurrentValue();
			DisplayValue(lastValue);
		}

		public virtual void LateUpdate() {
			var currentValue = GetCurrentValue();
			if (IsDifferentValue(currentValue, lastValue)) {
				lastValue = currentValue;
				DisplayValue(currentValue);
			}
		}

		protected virtual void DisplayValue(T currentValue) {
			text.text = GetString(currentValue);
		}

		/// <summary>
		/// The editor calls Reset when the component is added or reset; it wires up the Text on the
		/// same object.
		/// </summary>
		public virtual void Reset() {
			text = GetComponent<Text>();
		}
	}
}
