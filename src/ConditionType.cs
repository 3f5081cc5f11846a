/*
 * Lists the kinds of trigger a topic condition can test. An ITopicConditionElement pairs one of
 * these types with a list of integer arguments, and an ITopicConditionContext decides whether that
 * element is accepted. Members are grouped by area: the board game and its rounds, scores and
 * cards, topic and flag checks, the steps of making coffee, and the conversation and recollection
 * stages that follow. After None, values count up implicitly from 0, except for one fixed anchor
 * further down.
 */
namespace Fensalix.Talk.Controller {
    public enum ConditionType {
        /// <summary>
        /// None is -1, so default(ConditionType) is 0, which is AfterLatestTopic and not None.
        /// </summary>
        None = -1,                      // 条件なし
        AfterLatestTopic,               // 直近のトピック終了時

        BoardGameStarted,               // ゲーム開始時
        BoardGameFinished,              // ゲーム終了時
    
        RoundStarted,                   // ラウンド開始時
        RoundProgressing,               // ラウンド進行中
        RoundFinishStarted,             // ラウンド終了時
        RoundFinished,                  // ラウンド終了演出終了時

        ScoreCalculated,                // スコア重ね演出中
        ScoreOpponentWin,               // 敵が勝ち
        ScoreDraw,                      // 引き分け
        ScoreOpponentLose,              // 敵負け

        HandOpened,                     // 役なし状況でボタンが点灯
        PlayerCardChanged,              // プレイヤーカードを引く
        OpponentCardChanged,            // 相手カードを引く
        
        PlayerAllCardChanged,           // プレイヤーカードが総取替
        OpponentAllCardChanged,         // 相手カードが総取替
        
        PlayerSpecificCardChanged,      // 引数と同じプレイヤーカードが換えられる（1は上のカード）
        OpponentSpecificCardChanged,    // 引数と同じ相手カードが換えられる（1は上のカード）

        OpponentWon,                    // 敵にラウンドを取られた
        OpponentLost,                   // 敵のラウンド敗北
        Drawn,                          // 正々堂々引き分け

        TopicFinished,                  // 特定のトピックが終わるのを条件にする
        TopicFinishedListOr,            // 特定のトピックリストのどれかが終わるのを条件にする
        TopicFinishedListAnd,           // 特定のトピックリストがすべて終わる

        FlagOn,                         // 特定のフラグが成立しているかどうか
        FlagOnListOr,                   // 特定のフラグリストのどれかが成立しているかどうか
        FlagOnListAnd,                  // 特定のフラグリストがすべて成立しているかどうか

        InBoardGame,                    // ゲーム中かどうか

        PlayerPassed,                   // プレイヤーが手を止めた
        OpponentPassed,                 // 相手が手を止めた
        AfterTurnInclusive,             // 特定のターン「以降」に始まる

        CoffeeStarted,                  // おこう開始時
 
        BeanSelecting,                  // 豆袋中のタップ検出後
        BeanSelected,                   // 任意の豆を選択した後
        SpecificBeanSelected,           // 特定の豆を選択した後
        BeanScooping,                   // スプーンを取った直後～配合終了
        BeanScooped,                    // 全ての配合が終わった後
        SpecificAmountBeanScooped,      // 特定の配合が終わった後
        BeanScoopingCancelled,          // 配合の完了を失敗したときに呼ばれる
        
        Milling,                        // ミル中のタップ検出後
        MillingProgressed,              // ミル中のディレイ間隔経過後
        Milled,                         // ミル完了後

        Brewing,                        // 淹れる中の動作可能検出後
        PreInfusionPourStarted,         // プレインフュージョンで注ぎ始め
        PreInfusionPourFinished,        // プレインフュージョンで注ぎ終わり
        InPreInfusionTime,              // プレインフュージョン中
        
        BrewPourStarted,                // 本注ぎ開始
        BrewPourFinished,               // 本注ぎ終了
        NotInPreinfusionTime,           // プレインフュージョン外(丁度)
        SpecificAmountPoured,           // 特定量注いだとき(上から丁度の量を推奨)
        
        BrewFinished,                   // 淹れる操作が終わった後
        CoffeeResult,                   // おこう結果表示中
        CoffeeServed,                   // おこう終了時
        /// <summary>
        /// Implicit numbering reaches 53 here, so the explicit 54 below carries on with no gap.
        /// </summary>
        CoffeeRetried,                  // リトライ時


        /// <summary>
        /// Pinning 54 keeps this block at 54 to 67 whatever happens above. But a member added
        /// anywhere above would push CoffeeRetried to 54, and two names would then share one value,
        /// which C# accepts without error.
        /// </summary>
        AfterBoardGameConversation = 54, // ボードゲーム終了時
        AfterCoffeeConversation,         // おこう終了時

        AfterCoffeeWon,                  // おこってかったとき（おこう結果演出）
        AfterCoffeeLost,                 // おこってまけたとき（おこう結果演出）

        AfterCoffeeResult,               // おこう結果演出終了時
        AfterCoffeeWonResult,            // おこってかったとき（おこわ）
        AfterCoffeeLostResult,           // おこってまけたとき（おこわ）

        AfterRecollectionIdCleared,      // クリア：レコレクションIDが再生状態になった瞬間
        AfterRecollectionPersonCleared,  // クリア：レコレクションPersonが再生状態になった瞬間
        RecollectionUnlockedPercentage,  // 解禁度％
        RecollectionOpening,             // レコレクションタップ直後
        ComesFromTitle,                  // タイトルから来た
        RecollectionFailed,              // おこってまけた, 未クリア
        RecollectionClearRepeated, // クリア済み二回目以降に来た

    }
}
