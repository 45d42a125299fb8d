/*
 * Holds the simulation's global settings and the start window that launches either mode.
 * GlobeParameter is a static front for static fields on LogicControler, GameModel and Aerocraft.
 * Only the two view-plane values are stored in GlobeParameter itself. StartForm loads the defaults
 * when it is loaded, and its buttons switch the help text on hover. Clicking a mode button hides
 * the start window, shows a FrameForm modally, and brings the start window back when that form
 * closes.
 */
using System;
using System.Windows.Forms;
using AISpaceship.Properties;

namespace AISpaceship
{
    public class GlobeParameter
    {
        /// <summary>
        /// Each property reads and writes another class's static field directly, so a set here
        /// changes every game that runs afterwards.
        /// </summary>
        public static float LapseTimeEveryFrame
        { get { return LogicControler.lapseTimeEveryFrame; } set { LogicControler.lapseTimeEveryFrame = value; } }//全局参数
        internal static float ControlInterval
        { set { LogicControler.controlInterval = value; } get { return LogicControler.controlInterval; } }
        public static float WorldLength
        { get { return GameModel.WorldLength; } set { GameModel.WorldLength = value; } }
        public static float WorldWidth
        { get { return GameModel.WorldWidth; } set { GameModel.WorldWidth = value; } }
        public static float WorldHight
        { get { return GameModel.WorldHight; } set { GameModel.WorldHight = value; } }
        public static float RandomStarMinimumRadius
        { get { return GameModel.randomStarMinimumRadius; } set { GameModel.randomStarMinimumRadius = value; } }
        public static float RandomStarMaximumRadius
        { get { return GameModel.randomStarMaximumRadius; } set { GameModel.randomStarMaximumRadius = value; } }
        public static int RandomStarNum
        { get { return GameModel.randomStarNum; } set { GameModel.randomStarNum = value; } }
        public static float MinimumStarToStarSpacing
        { get { return GameModel.minimumStarToStarSpacing; } set { GameModel.minimumStarToStarSpacing = value; } }
        public static float MinmumAerocraftToStarSpacing
        { get { return GameModel.minmumAerocraftToStarSpacing; } set { GameModel.minmumAerocraftToStarSpacing = value; } }
        public static float ResistanceCoefficient
        { get { return Aerocraft.resistanceCoefficient; } set { Aerocraft.resistanceCoefficient = value; } }
        public static float AerocraftRadius
        { get { return Aerocraft.radius; } set { Aerocraft.radius = value; } }
        public static float AerocraftJetAccelerationMagnitude
        { get { return Aerocraft.jetAccelerationMagnitude; } set { Aerocraft.jetAccelerationMagnitude = value; } }
        /// <summary>
        /// Unlike the other settings, the two view-plane values live only in this class.
        /// </summary>
        private static float preViewPlane;

        public static float PreViewPlane
        {
            get { return  preViewPlane; }
            set { preViewPlane = value; }
        }
        private static float backViewPlane;

        public static float BackViewPlane
        {
            get { return  backViewPlane; }
            set { backViewPlane = value; }
        }

        /// <summary>
        /// Resets every setting to its default, overwriting anything set earlier; it must run
        /// before a game starts because the model and craft read these static values.
        /// </summary>
        public static void Init()
        {
            LapseTimeEveryFrame = 33;
            ControlInterval = 300;
            WorldLength = 30000;
            WorldWidth = 6000;
            WorldHight = 6000;
            RandomStarMinimumRadius = 100;
            RandomStarMaximumRadius = 250;
            RandomStarNum = 1500;
            MinimumStarToStarSpacing = 0;
            MinmumAerocraftToStarSpacing = 0;
            ResistanceCoefficient = 0.05f;
            AerocraftRadius = 2;
            AerocraftJetAccelerationMagnitude = 800;
            PreViewPlane = 4000;
            BackViewPlane = 600;
        }
    }

    public partial class StartForm : Form
    {
        public StartForm()
        {
            InitializeComponent();
            // Replaces the designer's client size with a slightly larger outer window size.
            Size = new System.Drawing.Size(540, 400);
            // Replaces the designer's placeholder text with the general description shown while no
            // button is hovered.
            ShowText(0);
        }

        /// <summary>
        /// Accepts only 0 for the general description, 1 for the AI mode and 2 for player mode; any
        /// other index throws.
        /// </summary>
        private void ShowText(int index)
        {
            switch (index)
            {
                case 0:
                    labTitle.Text = "关于 模拟星际航行控制系统";
                    labText.Text = "    机器会思考吗？\n\n    这就是一个探索该问题的人工智能演示程序。智能体的任务是通过控制星际飞艇各个方向的加速度从而避开障碍物到达目的地。使用者也可以尝试用键盘控制，从而体验星际旅行的惊险。";
                    break;
                case 1:
                    labTitle.Text = "人工智能模式";
                    labText.Text = "    让拥有GA－ANN－GA混合智能系统的机器人带你进入惊险的太空旅行吧！";
                    break;
                case 2:
                    labTitle.Text = "玩家模式";
                    labText.Text = "    作为驾驶员的你，需要控制具有灵活动力系统的宇宙探险船，穿梭于神秘的未知空间，探索宇宙的奥秘！";
                    break;
                default:
                    throw new Exception("错误调用!");
            }
        }

        private void StartForm_Load(object sender, EventArgs e)
        {
            // Runs before either mode button can be clicked, so every FrameForm starts from the
            // default settings.
            GlobeParameter.Init();
        }

        private void butStartPlayer_MouseEnter(object sender, EventArgs e)
        {
            ShowText(2);
        }

        private void butStartPlayer_MouseLeave(object sender, EventArgs e)
        {
            ShowText(0);
        }

        private void butExit_Click(object sender, EventArgs e)
        {
            Application.Exit();
        }

        private void StartForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the start window ends the whole application rather than only this form.
            Application.Exit();
        }

        private void butStartGA_MouseEnter(object sender, EventArgs e)
        {
            ShowText(1);
        }

        private void butStartGA_MouseLeave(object sender, EventArgs e)
        {
            // Each mouse-leave handler restores the general description that the matching
            // mouse-enter handler replaced.
            ShowText(0);
        }

        private void butStartGA_Click(object sender, EventArgs e)
        {
            FrameForm ff = new FrameForm(true);//演示模式，内部演示的ga
            Visible = false;
            // ShowDialog blocks until the FrameForm closes, so the start window stays hidden for
            // the whole session.
            ff.ShowDialog();
            Visible = true;
        }

        private void butStartPlayer_Click(object sender, EventArgs e)
        {
            FrameForm ff = new FrameForm(false);//玩家模式
            Visible = false;
            ff.ShowDialog();
            Visible = true;
        }
    }
}
