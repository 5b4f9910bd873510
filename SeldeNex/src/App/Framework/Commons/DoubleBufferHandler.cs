using System;
using System.Threading.Tasks;

namespace SeldeNex.App.Framework.Commons
{
    public class DoubleBufferHandler<T>
    {
        /// <summary>
        /// The buffer is passed by ref so an action can replace the instance itself, not only
        /// change its contents.
        /// </summary>
        public delegate void BufferHandler(ref T instance);
        private T m_tBufferInProgress;
        private T m_tBufferReadyToUse;
        private bool _isReady;
        private bool Ready{
            get{
                lock(_lock){
                    return _isReady;
                }
            }
            set{
                lock(_lock){
                    _isReady = value;
                }
            }
        }
        private object _lock = new object();

        public DoubleBufferHandler()
        {

        }

        /// <summary>
        /// Until this runs the control flag stays false, so any call to WorkWithReadyToUseInstance
        /// or a swap waits forever.
        /// </summary>
        public void Initialize(T in_progress, T ready)
        {
            m_tBufferInProgress = in_progress;
            m_tBufferReadyToUse = ready;


            Ready = true;
        }


        /// <summary>
        /// Should be called when you want to use "BufferReadyToUse"
        /// This method ensures that a specific thread that want to use "BufferReadyToUse" has own control of it while this designed swaps with "BufferInProgress" 
        /// </summary>
        /// <param name="action"></param>
        public void WorkWithReadyToUseInstance(BufferHandler action)
        {
            try{
                TakeControl();
                // If the action throws after TakeControl, the catch still calls ReturnControl, so
                // the flag is never left taken.
                action.Invoke(ref m_tBufferReadyToUse);
                ReturnControl();
            }catch(Exception ex){
                // the side effect of shared memory is to be halt when an exception is thrown
                // the main purpose is to return the control. This line must come before exception is caught
                ReturnControl();
            }
           
           
        }

        /// <summary>
        /// Should be called when you want to work with "BufferInProgress"; it is swapped with "BufferReadyToUse" afterwards when "is_swapping" is true
        /// </summary>
        /// <param name="action"></param>
        /// <param name="is_swapping"></param>
        public void WorkWithInProgressInstance(BufferHandler action, Boolean is_swapping)
        {
            // this design has advantage over WorkWithReadyToUseInstance
            // the main reason is that the boolean is_swapping value is judged by the result of the method "action"
            // If the action method is fail, it will set the "is_swapping" flag to false to avoid possible side effect
            var success_call = false;
            try{

                // Work on the in-progress buffer is done without the flag, so only one writer
                // thread may use this method at a time.
                action.Invoke(ref m_tBufferInProgress);
                success_call = true;
            }catch(Exception ex){

                // the buffers are not swapped when the action has failed
                success_call = false;
            }


            if(success_call){
                // ensure there is the excution of this method
                // it is either swapping or not ( RareBranchPrediction )

                TakeControl();

                // Without swapping, the control is still taken and returned, which only waits for
                // any reader currently using the ready buffer.
                if (is_swapping)
                {
                    var temp = m_tBufferReadyToUse;
                    m_tBufferReadyToUse = m_tBufferInProgress;
                    m_tBufferInProgress = temp;
                }

                ReturnControl();
            }
            
        }

        private void TakeControl()
        {
            while (true)
            {
                lock (_lock)
                {
                    if (_isReady)
                    {
                        _isReady = false;
                        return;
                    }
                }

                // Polling every 500 ms means a waiting thread can lag up to half a second behind
                // the release.
                Task.Delay(500).Wait();
            }
        }

        private void ReturnControl()
        {
            Ready = true;
        }

    }
}
