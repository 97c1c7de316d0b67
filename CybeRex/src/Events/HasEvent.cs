using System;

namespace CybeRex.Events
{
    /// <summary>
    /// 자동매매 상태 변경 이벤트 정보
    /// </summary>
    public class MyEvent : EventArgs
    {
        public String message { get; set; }

        public MyEvent(String pMessage)
        {
            message = pMessage;
        }
    }

    /// <summary>
    /// 자동매매 상태 변경을 알리는 이벤트 발생 객체
    /// </summary>
    public class HasEvent
    {
        public event EventHandler<MyEvent> StatusChanged;

        public void RaiseEvent(String pMessage)
        {
            StatusChanged?.Invoke(this, new MyEvent(pMessage));
        }
    }
}
