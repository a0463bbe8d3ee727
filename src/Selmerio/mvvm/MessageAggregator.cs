/*
 * Provides a publish/subscribe hub per message type. One static Instance per T maps a string name
 * to a multicast handler delegate. Subscribe combines handlers under a name, and UnSubscribe
 * removes one, dropping the name when none are left. Publish invokes every handler for the name
 * synchronously in subscription order, and Destroy drops the name outright.
 */
using System;
using System.Collections.Generic;

namespace Selmerio.mvvm
{
    // 定义信号的结构
    public delegate void MessageHandler<T>(object sender, MessageArgs<T> args);

    // 信号传递中的参数的结构
    public class MessageArgs<T> : EventArgs
    {
        public T Message { get; set; }
    }
    public class MessageAggregator<T>
    {
        public static readonly MessageAggregator<T> Instance = new MessageAggregator<T>();

        private readonly Dictionary<string, MessageHandler<T>> messages =
            new Dictionary<string, MessageHandler<T>>();

        private MessageAggregator()
        {
        }



        // 订阅
        public void Subscribe(string name, MessageHandler<T> handler)
        {
            if (!this.messages.ContainsKey(name))
            {
                this.messages.Add(name, handler);
            }
            else
            {
                // Delegate.Combine appends, so subscribing the same handler twice makes it run
                // twice per publish.
                this.messages[name] = (MessageHandler<T>)Delegate.Combine(this.messages[name], handler);
            }
        }

        // 取消订阅
        public void UnSubscribe(string name, MessageHandler<T> handler)
        {

            if (this.messages.ContainsKey(name))
            {
                this.messages[name] = (MessageHandler<T>)Delegate.Remove(this.messages[name], handler);
                // Delegate.Remove returns null once the last handler is gone, and that null test
                // is what removes the name; removing a handler that was never added leaves the
                // list unchanged.
                if (this.messages[name] == null || this.messages[name].GetInvocationList() == null ||
                    this.messages[name].GetInvocationList().Length == 0)
                {
                    this.messages.Remove(name);
                }
            }
        }

        // 发布消息
        public void Publish(string name, object sender, MessageArgs<T> args)
        {
            if (this.messages.ContainsKey(name))
            {
                if (this.messages[name] != null)
                {
                    this.messages[name](sender, args);
                }
            }
        }

        // 销毁消息
        public void Destroy(string name)
        {
            if (this.messages.ContainsKey(name))
            {
                // 清空订阅列表的对象
                this.messages[name] = null;
                // 清掉messages里的这个name项
                this.messages.Remove(name);
            }
        }
    }
}
