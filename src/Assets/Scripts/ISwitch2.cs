/*
 * Declares a single switch-on action for implementing objects.
 */
using UnityEngine;

public interface ISwitch2 {
      void SwitchOn();
}
