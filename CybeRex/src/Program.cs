using System;
using System.Windows.Forms;

using CybeRex.SQLite;

namespace CybeRex
{
    static class Program
    {
        /// <summary>
        /// 해당 응용 프로그램의 주 진입점입니다.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // App.config의 log4net 설정 적용.
            log4net.Config.XmlConfigurator.Configure();

            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);

            // 로컬 DB(SQLite) 생성 및 테이블 초기화.
            CreateLocalTable.CreateLocalDbSQLite();

            Application.Run(new MainForm());
        }
    }
}
