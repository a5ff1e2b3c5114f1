/*
 * Counts nested Block calls so that IsBlocking stays true until every token handed out has been
 * disposed. Each token's Dispose runs a callback that lowers the shared counter.
 */
using System;

namespace BravaRex.Common
{
    public class BlockingSection
    {
        private int _blockCounter;

        public bool IsBlocking
        {
            get { return _blockCounter > 0; }
        }

        public IDisposable Block()
        {
            _blockCounter++;
            return new _BlockingSectionToken(() => DecrementCounter());
        }

        private void DecrementCounter()
        {
            // The counter stops at zero, so surplus Dispose calls leave it at zero rather than
            // negative.
            if (_blockCounter > 0)
            {
                _blockCounter--;
            }
        }
    }

    public class _BlockingSectionToken : IDisposable
    {
        private Action _callback;

        public _BlockingSectionToken(Action callback)
        {
            _callback = callback;
        }

        public void Dispose()
        {
            _callback();
        }
    }
}
