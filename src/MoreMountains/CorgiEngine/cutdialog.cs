/*
 * Runs a level's opening dialogue. At Start it picks the line set for the active scene. It then
 * shows one line at a time in this object's Text with a fade-and-rise animation, swapping a
 * portrait sprite for each line. Finally it slides the bars and portraits away and tells the
 * LevelReady object the cutscene is over. Start schedules Line after one second, and each Line
 * starts AnimateText, which clears the animating flag when it finishes. Only then can a jump press
 * (Update, ButtonPressed, AdvanceLine) call Line again. When currentline reaches countlines, Line
 * calls removecuts, and the jumbo counter decides how many opening lines use the large Cutbig
 * image instead of the Cuthead portrait.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

namespace MoreMountains.CorgiEngine
{
	public class cutdialog : MonoBehaviour
	{
	    /// <summary>
	    /// Number of lines in the active set, fixed in Start after any override. Line compares
	    /// currentline against it to know when to end.
	    /// </summary>
	    int countlines;
	    public string[] lines;
	    int level;
	    /// <summary>
	    /// Index of the next line to show. Line increments it before choosing the sprite, so the
	    /// sprite branches see 1 for the first line.
	    /// </summary>
	    int currentline;
	    int barcount=180;
	    /// <summary>
	    /// True while a line is fading in, and AdvanceLine ignores input until animationdone clears
	    /// it. Line also sets it on the final teardown call, so presses after the last line do
	    /// nothing.
	    /// </summary>
	    bool animating=true;
	    /// <summary>
	    /// Animation counter for AnimateText, running from 0 to 30 for each line.
	    /// </summary>
	    int steps;
	    public GameObject Cutbig;	
	    public GameObject Cuthead;		
	    public GameObject booster;	
	    /// <summary>
	    /// Count of opening lines shown on the big Cutbig image. It comes from LevelRules, and
	    /// Start and Line adjust it as described there.
	    /// </summary>
	    public int jumbo=0;	
	    GameObject TopBar;
	    GameObject BottomBar;
	    GameObject LevelReady;
	    GameObject Skip;
	    GameObject Next;
	    public GameObject Back;
	    GameObject RightBar;
	    GameObject LeftBar;
	    GameObject Cuttext;
	    /// <summary>
	    /// Gates the portrait and bar handling in Line and the bar move in Start. The skip path
	    /// forces it true.
	    /// </summary>
	    public bool cutscene=true;
	
	    void Start()
			{
				// Objects are looked up by name once here, so each must be active at Start,
				// because GameObject.Find does not return inactive objects.
				TopBar=GameObject.Find("TopBar");
				BottomBar=GameObject.Find("BottomBar");
				LevelReady=GameObject.Find("LevelReady");
				Skip=GameObject.Find("Skip");
				Next=GameObject.Find("Next");
				RightBar=GameObject.Find("RightBar");
				LeftBar=GameObject.Find("LeftBar");
				Cuttext=GameObject.Find("Cuttext");

				// Defaults from the camera's LevelRules. These are kept only when the scene name
				// matches none of the hard-coded levels below.
				lines=Camera.main.GetComponent<LevelRules>().lines;
				jumbo=Camera.main.GetComponent<LevelRules>().jumbo;
				string scene=SceneManager.GetActiveScene().name;
				// Derives the level number by exact name match, so scene Robot7 gives 7. Robot07
				// or any other name matches nothing, and level stays 0.
				for (int i=0; i<=61;i=i+1) {
				
					if (scene.Equals("Robot"+i)) {
						level=i;
					}
				}
				if (level==1) {
				// A leading empty string makes the first shown line blank while the first portrait
				// sprite is already set.
				lines=new string[] {"",
					"凯普，睁开你的眼睛",
					"是时候见见你的创造者了...",
					"我是格里特博士! 我是你的创造者。",
					"我用霓虹地堡的配件制作了你—",
					"所以我能帮助你逃走吗?",
					"我想我们可以一起玩棋盘类游戏",
					"但是你的想法更好!",
					"看看你能否到达出口，但是要小心，你可是我花了很长时间才制作成功的。",
					"接收目标。"
					};
				}
				else if (level == 2)
				{
				lines=new string[] {"嘿，听着! 打开你的对讲机",
					"就像这样，漂亮地回到那里",
					"现在让我来看看你是如何处理一些障碍的。保持警惕!"
					};
				}
				else if (level==3)
				{
				lines=new string[] {"你被那些锯子割伤了",
					"但是下一个房间会有场真正的爆炸。",
					"升级双重忍耐力。"
					};
				} else if (level == 4)
				{
				lines=new string[] {"呼叫大士。大士收到。",
					"什么?!",
					"伙计，你是谁呀? 更重要的是，我是谁?",
					"我是格里特。我被那个可恶的红鹰给骗了—",
					"呼噜… 对不起，伙计。我没有留意到，我该怎么离开这里?",
					"我给你编写了超快速的能力。",
					"多么明智的选择! 待会见，博士。"
					};
				}else if(level == 5)
				{
				lines=new string[] {"那太容易了，伙计",
					"保持头脑敏捷，从这里开始会越来越难。",
					"比如，下一个房间会有—",
					"哇，哇! 没那么快，博士，别破坏气氛!"
					};
				}
				else if(level == 6)
				{
				lines=new string[] {"哇奥! 你没说过关于假冒的破碎的东西!",
					"活用你的速度， 大士，在下一个房间你会需要它的。"
					};
				}else if(level == 7)
				{
				lines=new string[] { "嘿，你是谁? 什么!?",
					"我是大士。我和你很像-只是跑得更快，长相更好看一些。",
					"我猜你们俩已经见过面了，大士是我早期的一个模型。",
					"他已经掌握了一些技能，但是他的个性有点，怎么说好呢—",
					"那就让我们就像一对组合机器人和螺栓一样，你怎么看，蓝色小子。",
					"伙计，博士怎么这么僵硬? 你好! 有人在家吗?",
					"大士，你需要凯普的帮助来按下隔壁房间的开关。",
					"... <下载笑话中, \"101 个机器人笑话\">",
					"让我们就像树一样，与栖息地形成共生关系。",
					"这可能是一次长途旅行!"
					};
				}
				else if(level == 8)
				{
				lines=new string[] {
					"好的，母球! 这个房间还有另外一个开关。",
					"我够不着，所以我进门的时候按了一下。", 
					"嘿，大士，我还有一个笑话。",
					"为什么鸡要过马路?",
					"... 我不知道，伙计... 这是为什么呢?",
					"哈哈哈哈!因为他的意向还不明确。",
					"或许我们应该少说点话。"
					};
				}else if(level == 9)
				{
				lines=new string[] {
					"现在你们两个都开始掌握了一些窍门。",
					"我都快忘得差不多了! 如果你被困在一个平面上，尝试用下助推器。",
					"什么是助推器?",
					"<- 那个按钮就在那里",
					"对了... 我不是真正的博士，我只是喜欢他的声音。"
					};
				}else if(level == 10)
				{
				lines=new string[] {
						"托普斯德，是我花了最多心思的作品，是时候发挥你的作用了。",
						"是的! 我会用我完美的技能来拯救这个新团队。"
						};
				}else if(level == 11)
				{
				lines=new string[] {
						"哔! 最后一次翻转让我有点头晕。",
						"嗯，我很抱歉。",
						"我在编写你的代码时，不小心打开了晕动病功能",
						"如果你开始觉得头晕，那就闭上眼睛",
						"那么我要怎么看到我前进的地方?",
						"...",
						"是的，你应该睁大你的眼睛。"
						};
				}else if (level == 12)
				{
				// A single empty string still shows one blank line, so the usual flow runs and the
				// next press tears the cutscene down.
				lines=new string[] {""};
				}else if (level == 13)
				{
				lines=new string[] {
						"嘿，凯普! 我是来救你的。",
						"<扫描中...>你好，新朋友!",
						"认真点看，从我完美的动作中学习。",
						"我困在这个房间有一段时间了。",
						"天花板上有个开关...有没有什么线索可以到达那里?",
						"退后一点! 尽量不要被吓到晕倒。"
						};
				}else if (level == 14)
				{
				lines=new string[] {""};
				}else if (level == 15)
				{
				lines=new string[] {
						"干得漂亮! 你们两个组成了很棒的团队。",
						"在这个房间之后，大士可能需要一个帮手。",
						"谁是大士?",
						"他和我们一样，只是长得更好看些。"
						};
				}else if (level == 16)
				{
				lines=new string[] {
						"嘿，大士! 我是来救你的",
						"博士，你是认真的吗?这个机器人是如此的傲慢。",
						"...",
						"我曾经也是一个忘恩负义的新手，但是看看现在的我!",
						"雅达，雅达，你的香蕉裤有什么技能?",
						"噢，当然! 你不可能会发现我高超的飞行技能!",
						"现在我得看看。"
						};
				}else if (level == 17)
				{
				lines=new string[] {""};
				}else if (level == 18)
				{
				lines=new string[] {
						"凯普在哪里? 我真的很想念那个方形机器人。",
						"专注点，大士。我不认为你的内存一次可以拥有两个想法。",
						"你看! 有一个开关在天花板上。你应该去按它。",
						"哪里，哪里?",
						"我真不敢相信我要忍受这个家伙... 等等，我在和谁说话?"
						};
				}else if (level == 19)
				{
				lines=new string[] {
						"嘿，你们! 看起来我们都成功了。",
						"让我们看看能否一起解决下一个难题。",
						"天花板上还在发光的余烬是什么?",
						"似乎是一个旋转粒子，在传达着交互性。",
						"最后还有一个臭鸡蛋。",
						"看起来好像有点高..."
						};
				}else if (level == 20)
				{
				lines=new string[] {
						"嘿，大士你冲过去然后按下开关。",
						"好的!",
						"... <大士没有移动>",
						"你在等什么?",
						"那边有很多糟糕的东西!给我点时间准备。",
						"大士，你是最棒的，你可以做到的。",
						"你会成功的，大士。",
						"现在你是俯视着看我",
						"但是我认为它起作用了。"
						};
				}else if (level == 21)
				{
				lines=new string[] {
						"好的，伙计们。只要再多几个房间，我们就可以在家里自由自在的了。",
						"收到，大士，听从我的指挥",
						"谁说让你做主了? 嘿，博士! 我们当中谁是老大?",
						"这个，没有谁是老大。你们应该一起工作。",
						"唔... 但是如果你们硬要选一个的话，那应该是我，对吧?",
						"呃，我觉得应该是凯普，因为他—",
						"博士说的是对的-我们当中没有老大。"
						};
				}else if (level == 22)
				{
				lines=new string[] {
						"",
						"所以，博士，我们到底在哪里？还有我们是怎样到底这里的?",
						"那是1989年的事情。我刚做好一套设备，有个粉丝说要送我一程。",
						"在路上的时候，他开始谈论我们是怎样控制这个世界的",
						"我以为他想要建立一支新乐队，但是他那扭曲的眼神—",
						"嘿，博士，很抱歉打断你的话，但是我要逃离这个房间。",
						"好吧，那就以后再说。祝你好运，凯普!"
						};
				}else if (level == 23)
				{
				lines=new string[] {
						"我让他转过身来，但是他却要求我帮他达成完整视野。",
						"我按照他说的做了，觉得之后会是个有趣的故事。",
						"我们开始往下走，越来越深入到这个地堡里。",
						"你先停一下，博士，我有命令要执行。"
						};
				}else if (level == 24)
				{
				lines=new string[] {
						"当我们到达底部时，他让我制作了很多小装置。",
						"一开始很简单，都是一些会闪光的盒子。",
						"但是后来他让我制作了锯子和机关炮。",
						"日复一日，年复一年，我才意识到—我是在给自己建监狱。",
						"这就是为什么我要创造你们—帮助我逃离这里。"
						};
				}else if (level == 25)
				{
				lines=new string[] {
						"没有任何人冷落了大士。",
						"嘿，博士，为什么我要这样说..?",
						"我在车里发现了一些过期的录像带，并对你的反应进行了编写。",
						"相信我，没有人会注意到的...",
						"打点蜡，别让灰尘附在我的电容器上... 我们去大砍刀那里吧。"
						};
				}else if (level == 26)
				{
				lines=new string[] {""};
				}else if (level == 27)
				{
				lines=new string[] {""};
				}else if (level == 28)
				{
				lines=new string[] {
						"我有个问题想问你，凯普。",
						"嗯，我在等待你的提问。",
						"你看过那部电影吗？最后一条龙?",
						"其中有一部分我想你们会喜欢，\"嘿，我的朋友，它是什么样子的?\"",
						"噢，我还没看过那部电影。",
						"好吧... 我们可以找个时间一起看。"
						};
				}else if (level == 29)
				{
				lines=new string[] {""};
				}else if (level == 30)
				{
				lines=new string[] {""};
				}else if (level == 31)
				{
				lines=new string[] {
						"谁是独一无二的机器人大师?",
						"...",
						"我! 肖纳夫!"
						};
				}else if (level == 32)
				{
				lines=new string[] {""};
				}else if (level == 33)
				{
				lines=new string[] {
						"这是一个陷阱!",
						"不要走正门。",
						"你看，现在知道我的用心良苦了吧，祝你好运!"
						};
				}else if (level == 34)
				{
				lines=new string[] {
						"嘿，托普斯德，来到这里是不是经历了很多困难?",
						"没有挑战对于托普斯德来说太严重了。你是怎样找到挑战的?",
						"我是用我的机器人眼睛扫描发现的。",
						"..."
						};
				}else if (level == 35)
				{
				lines=new string[] {""};
				}else if (level == 36)
				{
				lines=new string[] {""};
				}else if (level == 37)
				{
				lines=new string[] {
						"大士，我的朋友，你怎么样?",
						"<我该怎么做才能让他停止说话?>",
						"我不会说英语，对不起。",
						"你不会说西班牙语?",
						"???"
						};
				}else if (level == 38)
				{
				lines=new string[] {""};
				}else if (level == 39)
				{
				lines=new string[] {""};
				}else if (level == 40)
				{
				lines=new string[] {
						"能来到此关卡，大家做得很好!",
						"博士，你是怎样来到这里的?",
						"我坐电梯来的。",
						"这里有电梯?!!",
						"快点逃走吧，我们还有工作要做。"
						};
				}else if (level == 41)
				{
				lines=new string[] {
						"够远了吧，博士!'",
						"我一直在看着你们是如何逃走的。",
						"我必须承认，你们做得很好。",
						"红鹰，我很快就能见到你了。",
						"我们就像朋友一样，不是吗? 你就不能让我们走吗?",
						"你哪里都没有去，哈哈哈哈!",
						"我很抱歉，事情发展到了这种地步",
						"你在干什么— 啊啊啊啊啊啊啊!!!",
						"啊啊啊啊啊啊啊!!!",
						"发生了意想不到的转变... 恢复目标!"
						};
				}else if (level == 42)
				{
				lines=new string[] {
						"这看起来像是最后一个房间了。",
						"好!我们走吧，我不会再回来的了。",
						"我相信你会回首往事，并且珍惜我们在一起的时间。",
						"你一到地面我就会乘坐电梯。"
						};
				}else if (level == 43)
				{
				lines=new string[] {
						"",
						"派对搞起! 我们活下来了。",
						"我从来就没有怀疑过自己。",
						"有些事情感觉不太对劲。",
						"不知为什么，感觉任务不够完整。",
						"什么意思? 我们被编写出来是为了拯救博士",
						"... <思考中>",
						"... <回忆中>",
						"新目标 - 报仇: 摧毁霓虹地堡",
						"你们想走就走吧，但是我要回去。"
						};
				}else if (level == 44)
				{
				lines=new string[] {
						"来吧，凯普，这可能是一场旅行。",
						"但是如果你坚持要去的话，我可以帮你指引方向",
						"红鹰的藏身之处在哪里?",
						"唔唔唔...我不太确定。",
						"我该怎样摧毁这个地堡呢?",
						"应该有一种开启自毁程序的方法",
						"非常好! 那我在哪里可以做到?",
						"这个... 我也不清楚。",
						"看来只有我一个人。"
						};
				}else if (level == 45)
				{
				lines=new string[] {""};
				}else if (level == 46)
				{
				lines=new string[] {""};
				}else if (level == 47)
				{
				lines=new string[] {
						"和你的小朋友打声招呼!",
						"是时候像树一样逃离这里了。",
						"坚持住，蓝色小子! 我在路上了。"
						};
				}else if (level == 48)
				{
				lines=new string[] {""};
				}else if (level == 49)
				{
				lines=new string[] {""};
				}else if (level == 50)
				{
				lines=new string[] {
						"嘿，凯普! 你不会觉得我会让你一个人独享所有的乐趣吧。",
						"谢谢，大士! 我和你开玩笑的",
						"噢，伙计，好吧，让我们听听。",
						"一个机器人走进了酒吧...",
						"并且说到 \"嗷次!\"",
						"哈哈，不错不错，现在让我们把这个霓虹冰棒给炸了。"
						};
				}else if (level == 51)
				{
				lines=new string[] {""};
				}else if (level == 52)
				{
				lines=new string[] {
						"等等，凯普，你需要我的力量来完成这项任务。",
						"我接受这个挑战。"
						};
				}else if (level == 53)
				{
				lines=new string[] {""};
				}else if (level == 54)
				{
				lines=new string[] {""};
				}else if (level == 55)
				{
				lines=new string[] {
						"托普斯德! 我有种感觉，你不能袖手旁观。",
						"我想你可能需要一些专业的帮助。",
						"你说得太对了。"
						};
				}else if (level == 56)
				{
				lines=new string[] {""};
				}else if (level == 57)
				{
				lines=new string[] {
						"大士，你也回来了!",
						"这是正确的! 有人需要把你带回到地面上。",
						"我自己也可以做到。",
						"你在凯普身边逗留得太久了。",
						"让我们找到一种方法来打破红鹰的泡泡。"
						};
				}else if (level == 58)
				{
				lines=new string[] {""};
				}else if (level == 59)
				{
				lines=new string[] {
						"嘿! 我们都在这里看着呢。有一个很大的按钮。",
						"<按按钮> 那是做什么的?",
						"我知道该问谁了。进来吧，博士。",
						"我懂你，凯普。等等，你们全都回到了地堡?",
						"我们不能让凯普独自一人",
						"当心点红鹰，我想他有可能在跟踪你。",
						"嘿，博士，这个大按钮是干什么用的?",
						"你找到啦! 这个按钮会启动自毁程序。",
						"我刚刚按了一下。",
						"噢，好吧，快跑!!!"
						};
				}else if (level == 60)
				{
				lines=new string[] {
						"这就是最后的挑战。",
						"最后一章。",
						"最后倒数计时。",
						"哒哒，噔，噔。哒哒噔，噔，噔。",
						"哟，哟，哟... 哟。",
						"你们太迟了。格里特本来要给我建造一支机器人战队的，但是他没有",
						"不，红鹰，你们太迟了。我们已经按下了那个大按钮。",
						"什么!? 请带上我吧! 我不是想把你囚禁起来的，真的。",
						"我不会说英语，对不起。",
						"洗手间在哪里?"
						};
				}else if (level == 61)
				{
				lines=new string[] {
						"",
						"卡崩!!! 叮，嘣，嘣! <好莱坞预算大爆炸>",
						"就这样，地堡的碎片在风中飘荡着。",
						"你的机器人现在要做什么?",
						"所有好的机器都会暂时进入休眠状态直到我再次需要他们。",
						"但是，首先我们得好好庆祝一番。",
						"我的地堡被摧毁了。",
						"但是所有逃跑机器人的模型都是属于我的!",
						"我们开始吧! 嘿，博士，看着我的动作，尝试跟上吧。",
						""
						};
				}


				// Skip and speed-run settings replace everything with one blank line and no jumbo
				// lines, so Line runs once and the next press ends the cutscene. cutscene is
				// forced true so the bars still move in and out.
				if (PlayerPrefs.GetInt("skipcutscene")==1 || PlayerPrefs.GetInt("speedrun")==1) {
					cutscene=true;
					jumbo=0;
					lines=new string[] {""};
				}
					
				// Read after every override, so it always matches the array Line indexes into.
				countlines=lines.Length;
				if (jumbo>0) {
					BottomBar.GetComponent<RectTransform>().sizeDelta=new Vector2(500,180);
					TopBar.GetComponent<RectTransform>().sizeDelta=new Vector2(500,180);
					jumbo=jumbo+1;
					Cutbig.SetActive(true);
				}
	
				currentline=0;

				// The text starts empty, and the first line arrives one second later if there is
				// any.
				GetComponent<Text>().text="";
				if (countlines>0) {	Invoke("Line",1);	}
				// Without jumbo lines the bars move here straight away. With jumbo lines, Line
				// moves them when jumbo hits zero. When jumbo starts at 0, Line's first decrement
				// makes it -1, so Line never triggers the move again.
				if (jumbo==0 && cutscene) {	Invoke("movebars",0.1f);	}

			}
		/// <summary>
		/// Ends the cutscene at once, whatever the animation state. Setting steps to 100 makes a
		/// still-scheduled AnimateText step exceed 29 and stop rescheduling.
		/// </summary>
		public void SkipLine()
		{
			steps=100;
			removecuts();
		}
		/// <summary>
		/// Input entry point, which is ignored while a line is still fading in.
		/// </summary>
		public void AdvanceLine()
		{
			if (animating==false) {
				Line();
			}
			
		}
	    /// <summary>
	    /// Each step raises the gray level and alpha by 1/30 and the y position by one from 140.
	    /// After 30 steps the text is opaque white at y 170, and animationdone runs half a second
	    /// later to accept input again.
	    /// </summary>
	    void AnimateText()
			{
				steps=steps+1;
				GetComponent<Text>().color=new Color(steps/30f,steps/30f,steps/30f,steps/30f);
				GetComponent<RectTransform>().anchoredPosition=new Vector3(0,steps+140,0);
				if (steps>29) {
					Invoke("animationdone",0.5f);
				} else {
					Invoke("AnimateText",0.01f);
				}
			}
			/// <summary>
			/// Only clears the flag, which re-enables AdvanceLine.
			/// </summary>
			void animationdone()
			{
				animating=false;
			}
			/// <summary>
			/// Relative one-second tweens that move the bars apart, the bottom down 3.5 units and
			/// the top up 2.5. It is called once per cutscene, either from Start or from Line.
			/// </summary>
			void movebars()
			{
				iTween.MoveAdd(BottomBar,new Vector3(0,-3.5f,0),1);
				iTween.MoveAdd(TopBar,new Vector3(0,2.5f,0),1);
			}

	
		/// <summary>
		/// Shows the next line, or tears the cutscene down once all countlines lines have been
		/// shown.
		/// </summary>
		void Line()
			{
				animating=true;
				if (countlines!=currentline) {
					// Resets the animation to fully transparent at y 140 before the new text
					// appears, so no frame shows it at the old position.
					steps=0;
					GetComponent<Text>().color=new Color(steps/30f,steps/30f,steps/30f,steps/30f);
					GetComponent<RectTransform>().anchoredPosition=new Vector3(0,140,0);



					// Turns literal backslash-n sequences in the text into real line breaks and
					// writes the result back into the array.
					lines[currentline]=lines[currentline].Replace(@"\n", "\n");

					GetComponent<Text>().text=lines[currentline];
					// Incremented before AnimateText and the sprite choice, so the checks below
					// refer to the line now on screen.
					currentline=currentline+1;
					AnimateText();

					// Counts down the jumbo lines. Start explains why this reaches zero on the
					// first line that uses Cuthead.
					jumbo=jumbo-1;
					if (jumbo==0 && cutscene) {
						Cutbig.SetActive(false);
						movebars();
					}
					// Line n picks refimage n from the camera's refimage component. It uses Cutbig
					// while jumbo is positive and Cuthead otherwise. Lines past the tenth keep the
					// previous sprite.
					if (currentline==1)
					{
						if (jumbo>0 && cutscene) {
							Cutbig.GetComponent<Image>().sprite=Camera.main.GetComponent<refimage>().refimage1;
						} else if (cutscene==true && PlayerPrefs.GetInt("skipcutscene")!=1) {
							Cuthead.GetComponent<Image>().sprite=Camera.main.GetComponent<refimage>().refimage1;
						}
					} else if (currentline==2)
					{
						if (jumbo>0 && cutscene) {
							Cutbig.GetComponent<Image>().sprite=Camera.main.GetComponent<refimage>().refimage2;
						} else if (cutscene) {
							Cuthead.GetComponent<Image>().sprite=Camera.main.GetComponent<refimage>().refimage2;
						}
					} else if (currentline==3)
					{
						if (jumbo>0 && cutscene) {
							Cutbig.GetComponent<Image>().sprite=Camera.main.GetComponent<refimage>().refimage3;
						} else if (cutscene) {
							Cuthead.GetComponent<Image>().sprite=Camera.main.GetComponent<refimage>().refimage3;
						}
					} else if (currentline==4)
					{
						if (jumbo>0 && cutscene) {
							Cutbig.GetComponent<Image>().sprite=Camera.main.GetComponent<refimage>().refimage4;
						} else if (cutscene) {
							Cuthead.GetComponent<Image>().sprite=Camera.main.GetComponent<refimage>().refimage4;
						}
					} else if (currentline==5)
					{
						if (jumbo>0 && cutscene) {
							Cutbig.GetComponent<Image>().sprite=Camera.main.GetComponent<refimage>().refimage5;
						} else if (cutscene) {
							Cuthead.GetComponent<Image>().sprite=Camera.main.GetComponent<refimage>().refimage5;
						}
					} else if (currentline==6)
					{
						if (jumbo>0 && cutscene) {
							Cutbig.GetComponent<Image>().sprite=Camera.main.GetComponent<refimage>().refimage6;
						} else if (cutscene) {
							Cuthead.GetComponent<Image>().sprite=Camera.main.GetComponent<refimage>().refimage6;
						}
					} else if (currentline==7)
					{
						if (jumbo>0 && cutscene) {
							Cutbig.GetComponent<Image>().sprite=Camera.main.GetComponent<refimage>().refimage7;
						} else if (cutscene) {
							Cuthead.GetComponent<Image>().sprite=Camera.main.GetComponent<refimage>().refimage7;
						}
					} else if (currentline==8)
					{
						if (jumbo>0 && cutscene) {
							Cutbig.GetComponent<Image>().sprite=Camera.main.GetComponent<refimage>().refimage8;
						} else if (cutscene) {
							Cuthead.GetComponent<Image>().sprite=Camera.main.GetComponent<refimage>().refimage8;
						}
					} else if (currentline==9)
					{
						if (jumbo>0 && cutscene) {
							Cutbig.GetComponent<Image>().sprite=Camera.main.GetComponent<refimage>().refimage9;
						} else if (cutscene) {
							Cuthead.GetComponent<Image>().sprite=Camera.main.GetComponent<refimage>().refimage9;
						}
					} else if (currentline==10)
					{
						if (jumbo>0 && cutscene) {
							Cutbig.GetComponent<Image>().sprite=Camera.main.GetComponent<refimage>().refimage10;
						} else if (cutscene) {
							Cuthead.GetComponent<Image>().sprite=Camera.main.GetComponent<refimage>().refimage10;
						}
					}
				} else {
					// Reached on the press after the last line, and mirrors SkipLine.
					steps=100;
					removecuts();
				}
			}
	    /// <summary>
	    /// Hides the cutscene controls and text. The booster control is left active only in scene
	    /// Robot61.
	    /// </summary>
	    void removecuts3()
			{
			
				Skip.SetActive(false);
				Next.SetActive(false);
				Back.SetActive(false);
				if (SceneManager.GetActiveScene ().name.Equals ("Robot61") == false)
					booster.SetActive(false);
				Cuttext.SetActive(false);
				
				
		}
	    void removecuts2()
			{
				// Tells the LevelReady object's ready component that the cutscene has ended.
				// removecuts delays this by 0.75 s, while its one-second slide-out tweens are
				// still running.
				LevelReady.GetComponent<ready>().cutscene=false;
			}

	    /// <summary>
	    /// Stops the sidebar scripts, then slides the portrait, both bars and the side bars off
	    /// with relative one-second tweens and clears the text. Cutbig also slides off, but only
	    /// when jumbo is still positive, meaning the cutscene ended during the jumbo lines.
	    /// </summary>
	    void removecuts()
			{
				LeftBar.GetComponent<sidebar>().enabled=false;
				RightBar.GetComponent<sidebar>().enabled=false;
				iTween.MoveAdd(Cuthead,new Vector3(0,8,0),1);
				if (jumbo>=1) {
					iTween.MoveAdd(Cutbig,new Vector3(0,15,0),1);
				}
				iTween.MoveAdd(TopBar,new Vector3(0,15,0),1);
				iTween.MoveAdd(BottomBar,new Vector3(0,-15,0),1);
				iTween.MoveAdd(LeftBar,new Vector3(-8,0,0),1);
				iTween.MoveAdd(RightBar,new Vector3(8,0,0),1);
				GetComponent<Text>().text="";
				// A delay of 0 still defers the hiding to a later frame instead of doing it inside
				// this call.
				Invoke("removecuts3",0);
				Invoke("removecuts2",0.75f);
			}
		/// <summary>
		/// Polled every frame, so each jump press reaches AdvanceLine, which drops presses while
		/// animating.
		/// </summary>
		void Update()
			{
				if (Input.GetButtonDown("Player1_Jump"))
				{
					ButtonPressed();
				}
			}
		/// <summary>
		/// Virtual so subclasses can route presses differently. Here it only advances the dialogue.
		/// </summary>
		public virtual void ButtonPressed()
			{
				AdvanceLine();
			}
			
    	}
}
