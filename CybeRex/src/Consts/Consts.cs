namespace CybeRex.Consts
{
    public class Consts
    {
        /// <summary>
        /// 로그인/로그아웃(프로그램 시작/종료) 구분
        /// </summary>
        public enum LogInOut
        {
            LOG_IN,
            LOG_OUT
        }
    }
}
