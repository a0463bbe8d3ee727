/*
 * Runs a callback after a delay using MEC coroutines. timer starts a coroutine that waits the
 * given seconds and then invokes the callback. A non-empty tag makes it a single named timer: any
 * pending coroutine under the same tag is killed first, so restarting replaces it, and close kills
 * a tagged timer early.
 */
using MEC;
using System;
using System.Collections.Generic;
namespace Selmerio.ai.core {
    public class SelmerioTime {

        /// <summary>
        /// 使用协程来模拟定时器
        /// </summary>
        /// <param name="value">定时器间隔时间</param>
        /// <param name="callback">定时完成后的回调函数</param>
        /// <param name="tag">创建单一定时器的标识（new 新的时非阻塞的）</param>
        public void timer(float value,Action callback,string tag=null) {
            bool isSingleton = false;
            if (!string.IsNullOrEmpty(tag)) {
                isSingleton = true;
                this.close(tag);
            }
            if (value > 0) {
                if (!isSingleton) {
                    Timing.RunCoroutine(this.timerIEnumerator(value, callback));
                    return;
                }
                Timing.RunCoroutine(this.timerIEnumerator(value, callback), "timer_" + tag);
            } else {
                // A zero or negative interval runs the callback at once on the calling frame, and
                // no coroutine is started.
                if(callback!=null) callback();
            }

        }
        IEnumerator<float> timerIEnumerator(float value,Action callback) {
            yield return Timing.WaitForSeconds(value);
            if(callback!=null) callback();
        }

        public void close(string tag) {
            Timing.KillCoroutines("timer_" + tag);
        }

    }
}
