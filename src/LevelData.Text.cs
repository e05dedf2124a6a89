/// <summary>
/// Texts of LevelData, one entry per Local (en_US, ja_JP, zh_CN, zh_TW, ko_KR), indexed by
/// ConstInstance.buildLocal.
/// </summary>
public static partial class LevelData
{
	// Pick-up texts by DropItem (Medic .. Beverages), then the head shot text.
	public static string[][] Item_Text = {
		new string[]{" HP","AMMO"," GRENADE","BIG HEAD","SLOW MOTION","INVINCIBLE","AIR STRIKE","POWER UP","HEAD SHOT"},
		new string[]{" HP","弾薬"," 手榴弾","ビッグヘッド","スローモーション","無敵","空爆","パワーアップ","ヘッドショット"},
		new string[]{" HP","弹药"," 手榴弹","大头","慢动作","无敌","空袭","火力增强","爆头"},
		new string[]{" HP","彈藥"," 手榴彈","大頭","慢動作","無敵","空襲","火力增強","爆頭"},
		new string[]{" HP","탄약"," 수류탄","빅 헤드","슬로 모션","무적","공습","파워 업","헤드샷"},
	};

	// Stage prefix, success prefix, fail prefix.
	public static string[][] Mission_Prefix_Text = {
		new string[]{"STAGE","SUCCESS: ","FAIL: "},
		new string[]{"ステージ","成功条件：","失敗条件："},
		new string[]{"关卡","成功条件：","失败条件："},
		new string[]{"關卡","成功條件：","失敗條件："},
		new string[]{"스테이지","성공 조건: ","실패 조건: "},
	};

	// Per Local: row 0 mode names, row 1 success texts, row 2 fail texts, each by GameMode.
	// "##1" and "##2" take level data values (see MissionTipsHandler).
	public static string[][][] GameMode_Mission_Text = {
		new string[][]{
			new string[]{"Campaign","Survival","Rescue","Escort","Boss","Hunting","Assault","Training","Fixed Target","Moving Target","Barrel","Bottle"},
			new string[]{"Defeat every enemy in ##1 waves","Survive until the time runs out","Rescue the hostages","Escort the VIP to the exit","Defeat the boss","Hunt ##2 meat in ##1 seconds","Hold out for ##1 seconds","Shoot the targets","Shoot the targets","Shoot the moving targets","Shoot the barrels","Shoot the bottles"},
			new string[]{"You are killed","You are killed","##1 hostages are killed","The VIP is killed","You are killed","Not enough meat","You are killed","None","None","None","None","None"},
		},
		new string[][]{
			new string[]{"キャンペーン","サバイバル","救出","護衛","ボス","ハンティング","強襲","訓練","固定標的","移動標的","樽","ボトル"},
			new string[]{"##1ウェーブの敵を全滅させる","時間切れまで生き残る","人質を救出する","VIPを出口まで護衛する","ボスを倒す","##1秒以内に肉を##2集める","##1秒間持ちこたえる","標的を撃つ","標的を撃つ","動く標的を撃つ","樽を撃つ","ボトルを撃つ"},
			new string[]{"死亡する","死亡する","人質が##1人死亡する","VIPが死亡する","死亡する","肉が足りない","死亡する","なし","なし","なし","なし","なし"},
		},
		new string[][]{
			new string[]{"战役","生存","救援","护送","头目","狩猎","突击","训练","固定靶","移动靶","油桶","瓶子"},
			new string[]{"消灭##1波所有敌人","坚持到时间结束","救出人质","护送VIP到出口","击败头目","在##1秒内获得##2肉","坚守##1秒","射击靶子","射击靶子","射击移动靶","射击油桶","射击瓶子"},
			new string[]{"你阵亡了","你阵亡了","##1名人质死亡","VIP死亡","你阵亡了","肉不够","你阵亡了","无","无","无","无","无"},
		},
		new string[][]{
			new string[]{"戰役","生存","救援","護送","頭目","狩獵","突擊","訓練","固定靶","移動靶","油桶","瓶子"},
			new string[]{"消滅##1波所有敵人","堅持到時間結束","救出人質","護送VIP到出口","擊敗頭目","在##1秒內獲得##2肉","堅守##1秒","射擊靶子","射擊靶子","射擊移動靶","射擊油桶","射擊瓶子"},
			new string[]{"你陣亡了","你陣亡了","##1名人質死亡","VIP死亡","你陣亡了","肉不夠","你陣亡了","無","無","無","無","無"},
		},
		new string[][]{
			new string[]{"캠페인","서바이벌","구출","호위","보스","사냥","돌격","훈련","고정 표적","이동 표적","드럼통","병"},
			new string[]{"##1웨이브의 적을 모두 처치","시간이 끝날 때까지 생존","인질 구출","VIP를 출구까지 호위","보스 처치","##1초 안에 고기 ##2 획득","##1초 동안 버티기","표적 사격","표적 사격","이동 표적 사격","드럼통 사격","병 사격"},
			new string[]{"사망","사망","인질 ##1명 사망","VIP 사망","사망","고기 부족","사망","없음","없음","없음","없음","없음"},
		},
	};

	// Cumulative thresholds out of 100 choosing a tip group; the last must be 100.
	public static int[] Loading_Tips_Priority = {70, 100};

	/// <summary>
	/// Each Local holds one tip group per Loading_Tips_Priority entry, so adding a group means
	/// adding a threshold in the same order, and every Local must keep the same group count. By the
	/// cumulative rule, {70, 100} gives group 0 (three tips in each Local) 70 chances in 100 and
	/// group 1 (two tips) the remaining 30. The groups can differ in length, so a tip index must be
	/// taken within the chosen group.
	/// </summary>
	public static string[][][] Loading_Tips = {
		new string[][]{
			new string[]{"Shoot the head for extra damage.","Reload before the magazine runs dry.","Shoot a dropped item to pick it up."},
			new string[]{"A flashbang stuns the enemies for a while.","Buy ammo in the gun shop after a mission."},
		},
		new string[][]{
			new string[]{"頭を撃つと大ダメージ。","弾が切れる前にリロードしよう。","落ちたアイテムは撃って拾う。"},
			new string[]{"閃光弾で敵をしばらく止められる。","任務の後は銃砲店で弾薬を買おう。"},
		},
		new string[][]{
			new string[]{"射击头部伤害更高。","弹匣打空前先换弹。","射击掉落的道具即可拾取。"},
			new string[]{"闪光弹能让敌人暂时无法行动。","任务结束后可在枪店购买弹药。"},
		},
		new string[][]{
			new string[]{"射擊頭部傷害更高。","彈匣打空前先換彈。","射擊掉落的道具即可拾取。"},
			new string[]{"閃光彈能讓敵人暫時無法行動。","任務結束後可在槍店購買彈藥。"},
		},
		new string[][]{
			new string[]{"머리를 쏘면 더 큰 피해를 줍니다.","탄창이 비기 전에 재장전하세요.","떨어진 아이템은 쏴서 줍습니다."},
			new string[]{"섬광탄은 적을 잠시 멈추게 합니다.","임무 후 총포점에서 탄약을 사세요."},
		},
	};
}
