/*
 * Drains a queue of batch top-up requests one at a time. For each item it removes the item from
 * the input list view, sends it through BraleMexProcess.TopupBatch, writes a line to the result
 * file and shows the outcome in the output list and result box. Counters, controls and the
 * consecutive-error count are statics on TopupBatchObject, shared by every instance, and each
 * instance labels its messages with QueueIndex. The caller must set QUEUE_TOPUPBATCH and
 * textFileToWrite before DoExecuteTopup runs. The loop stops on cancel, on an empty queue, on too
 * many consecutive failures, or on state 97 or 98, then re-enables the execute button and aborts
 * its own thread.
 */
using System;
using System.Collections;
using System.Threading;
using System.Globalization;
using System.Windows.Forms;
using BraleMex.Classes;
using BraleMex.Classes.Objects;
using System.IO;

namespace BraleMex.Classes
{
    public class ThreadTopupBatch
    {
        /// <summary>
        /// Non-generic queue, so each item is cast to TopupBatchObject on Dequeue, and an item of
        /// another type throws InvalidCastException.
        /// </summary>
        public Queue QUEUE_TOPUPBATCH;
        /// <summary>
        /// Zero-based, and messages show it plus one, so index 0 appears as thread 1.
        /// </summary>
        public int QueueIndex;
        /// <summary>
        /// Must already be open when the loop starts, because every exit path flushes and closes it
        /// and then sets it to null.
        /// </summary>
        public StreamWriter textFileToWrite = null;
        public void DoExecuteTopup()
        {
            TopupBatchObject topupObject;
            ListViewItem lvi;
            ResponseData response = new ResponseData();
            int remain_seconds;
            string display_message;
            BraleMexProcess process;
            string balance;
            string amount;
            string writeLine;
            string[] oArray = new string[4];
            Utils util = new Utils();
            int QUEUE_COUNT;
            while (true)
            {
                Application.DoEvents();
                //Kiểm tra có nút hủy thực hiện hay không
                if (GlobalVariables.PROGRAM_CANCEL)
                {
                    // Each early exit closes the log and nulls it before break, so the cleanup
                    // after the loop finds it already closed.
                    textFileToWrite.Flush();
                    textFileToWrite.Close();
                    textFileToWrite = null;
                    MessageBox.Show("Thread nạp tiền " + (QueueIndex + 1).ToString() + " đã bị dừng do bấm Ctrl + Break.", GlobalVariables.ACCOUNT_INFO.username + ". " + MESSAGE.MESSAGE_TITLE_DEFAULT);
                    break;
                }
                //Kiểm tra hết số lượng cần thực hiện
                if (QUEUE_TOPUPBATCH.Count == 0)
                {
                    textFileToWrite.Flush();
                    textFileToWrite.Close();
                    textFileToWrite = null;
                    MessageBox.Show("Thread nạp tiền " + (QueueIndex + 1).ToString() + " đã kết thúc.", GlobalVariables.ACCOUNT_INFO.username + ". " + MESSAGE.MESSAGE_TITLE_DEFAULT);
                    break;
                }
                // ERROR_TOPUP_COUNT goes up on every failure and back to zero on every success, in
                // any instance, so this check measures a shared run of failures in a row; with a
                // limit of 3, three failures in a row end the loop at the next check.
                if (TopupBatchObject.ERROR_TOPUP_COUNT >= GlobalVariables.STOP_TOPUPBATCH_ERROR_COUNT)
                {
                    textFileToWrite.Flush();
                    textFileToWrite.Close();
                    textFileToWrite = null;
                    MessageBox.Show("Quá trình nạp tiền " + (QueueIndex + 1).ToString() + " bị dừng do gặp nhiều lỗi nạp tiền liên tiếp.", GlobalVariables.ACCOUNT_INFO.username + ". " + MESSAGE.MESSAGE_TITLE_DEFAULT);
                    break;
                }
                // Counted before Dequeue, so the time estimate includes the item about to run;
                // e.g. 12 queued at 5 seconds per top-up gives remain_seconds 60.
                QUEUE_COUNT = QUEUE_TOPUPBATCH.Count;
                // Dequeue is outside the try, so the item leaves the queue whatever its top-up
                // result.
                topupObject = (TopupBatchObject)QUEUE_TOPUPBATCH.Dequeue();
                try
                {
                    //Remove item in ListView
                    TopupBatchObject.lvwInput.Invoke(
                        new MethodInvoker(() =>
                        {
                            // Invoke runs this on the list view's UI thread and waits for it to
                            // finish. The scan goes from the last row upward and removes only the
                            // first row whose second column equals the account, so with duplicate
                            // accounts one row goes per item.
                            lock (TopupBatchObject.lvwInput)
                            {
                                for (int i = TopupBatchObject.lvwInput.Items.Count - 1; i >= 0; i--)
                                {
                                    if (TopupBatchObject.lvwInput.Items[i].SubItems[1].Text.Equals(topupObject.topup_account))
                                    {
                                        TopupBatchObject.lvwInput.Items[i].Remove();
                                        break;
                                    }
                                }
                            }
                        })
                        );
                    ///01. Bat dau goi API
                    Interlocked.Increment(ref TopupBatchObject.TOPUPBATCH_EXECUTING);
                    remain_seconds = QUEUE_COUNT * GlobalVariables.NUMBER_OF_SECONDS_PER_TOPUP;
                    // TOPUPBATCH_EXECUTING is shared and was just raised, so the n/total shown
                    // counts items started by all instances.
                    display_message = (QueueIndex + 1).ToString() + ". Đang nạp " + TopupBatchObject.TOPUPBATCH_EXECUTING.ToString() + "/" + TopupBatchObject.TOPUPBATCH_COUNT.ToString() + " -> " + topupObject.topup_account + " (Ctrl+Break = Dừng)...";
                    util.ShowWaitScreen(display_message + Environment.NewLine + "Dự kiến còn " + util.GetDuration(remain_seconds));
                    util.SetStatusText(display_message);
                    process = new BraleMexProcess();
                    // Blocks until the reply arrives. Any exception from here to the display code
                    // lands in the catch, which logs a state 99 line.
                    response = process.TopupBatch(topupObject.product_type, topupObject.topup_account, topupObject.topup_value);
                    util.CloseWaitScreen();
                    ///03. Xu li ket qua tra ve
                    writeLine = response.ToTopupBatchLine();
                    // The reply is logged before its state is examined, so every completed call
                    // leaves a line even when the loop then stops.
                    textFileToWrite.WriteLine(writeLine);
                    textFileToWrite.Flush();
                    //Kiểm tra CALVOTO-4484: Kiểm tra lỗi so sánh reference lỗi 98
                    if (response.state.Equals("98"))
                    {
                        util.CloseWaitScreen();
                        display_message = response.state + " - " + response.message;
                        util.SetStatusText(display_message);
                        //Ghi kết quả nạp vào file
                        response.topup_account = topupObject.topup_account;
                        response.topup_value = topupObject.topup_value.ToString();
                        writeLine = response.ToTopupBatchLine();
                        textFileToWrite.WriteLine(writeLine);
                        textFileToWrite.Flush();
                        textFileToWrite.Close();
                        textFileToWrite = null;
                        MessageBox.Show(display_message, (QueueIndex + 1).ToString() + ". Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        break;
                    }
                    // Amounts arrive in en-US number format and are shown rounded to whole units
                    // with group separators, e.g. 1234567.8 becomes 1,234,568 under an en-US
                    // current culture. A null or malformed value throws and is handled as a failed
                    // top-up in the catch.
                    balance = double.Parse(response.balance, new CultureInfo("en-US")).ToString("N0");
                    amount = double.Parse(response.amount, new CultureInfo("en-US")).ToString("N0");
                    oArray[0] = topupObject.topup_account;
                    oArray[1] = topupObject.topup_value.ToString("N0");
                    oArray[2] = response.tracenumber;
                    oArray[3] = response.state + "-" + response.message;
                    // oArray is reused for every item, but the item takes its texts when it is
                    // built, so later writes do not change rows already added.
                    lvi = new ListViewItem(oArray);
                    util.SetStatusBalance(balance);
                    TopupBatchObject.lvwOutput.Invoke(
                            new MethodInvoker(() =>
                            {
                                lock (TopupBatchObject.lvwOutput)
                                {
                                    TopupBatchObject.lvwOutput.Items.Add(lvi);
                                }
                            })
                            );
                    TopupBatchObject.rtbResult.Invoke(
                            new MethodInvoker(() =>
                            {
                                lock (TopupBatchObject.rtbResult)
                                {
                                    // Once the text passes 102400 characters the box is cleared
                                    // before appending, which keeps it from growing without limit.
                                    if (TopupBatchObject.rtbResult.Text.Length > 102400)
                                        TopupBatchObject.rtbResult.Clear();
                                    TopupBatchObject.rtbResult.AppendText(util.GetDisplayTransaction(response.reqtype, response, 0));
                                    TopupBatchObject.rtbResult.AppendText("\r\n");
                                }
                            })
                            );
                    display_message = (QueueIndex + 1).ToString() + ". Nạp tiền " + TopupBatchObject.TOPUPBATCH_EXECUTING.ToString() + "/" + TopupBatchObject.TOPUPBATCH_COUNT.ToString() + " -> " + topupObject.topup_account + " " + response.message;
                    util.SetStatusText(display_message);
                    //Success
                    if (response.state.Equals("0"))
                    {
                        // A success resets the shared count, so the stop limit applies only to
                        // unbroken runs of failures.
                        TopupBatchObject.ERROR_TOPUP_COUNT = 0;
                    }
                    //Failed
                    else
                    {
                        //Kiểm tra CALVOTO-3897: Dừng thread hiện tại khi xảy ra lỗi 97
                        if (response.state.Equals("97"))
                        {
                            util.CloseWaitScreen();
                            display_message = response.state + " - " + response.message;
                            util.SetStatusText(display_message);
                            textFileToWrite.Flush();
                            textFileToWrite.Close();
                            textFileToWrite = null;
                            // Stops only this instance's loop, and its remaining queued items are
                            // cleared after the loop.
                            MessageBox.Show(display_message, (QueueIndex + 1).ToString() + ". Thông báo", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                            break;
                        }
                        else
                        {
                            //Quá trình nạp group sẽ tự dừng nếu có nhiều lỗi nạp liên tiếp (GlobalVariables.STOP_TOPUPBATCH_ERROR_COUNT)
                            Interlocked.Increment(ref TopupBatchObject.ERROR_TOPUP_COUNT);
                            //Chờ xử lý nạp tiếp
                            util.ShowWaitScreen();
                            // Waits SLEEP_TIME_TOPUPBATCH_ERROR milliseconds, and the normal pause
                            // between items still follows.
                            Thread.Sleep(GlobalVariables.SLEEP_TIME_TOPUPBATCH_ERROR);
                            util.CloseWaitScreen();
                        }
                    }
                }
                catch (Exception e)
                {
                    // A tab-separated line with state 99 and the exception message, so a failed
                    // call still leaves a record for the account.
                    writeLine = topupObject.topup_account + "\t" + topupObject.topup_value.ToString() + "\t" + GlobalVariables.ACCOUNT_INFO.accountid + "\t0\t0\t\t\t\t\t" + "99" + "\t" + e.Message + "\t";
                    textFileToWrite.WriteLine(writeLine);
                    textFileToWrite.Flush();
                    //Quá trình nạp group sẽ tự dừng nếu có nhiều lỗi nạp liên tiếp (GlobalVariables.STOP_TOPUPBATCH_ERROR_COUNT)
                    Interlocked.Increment(ref TopupBatchObject.ERROR_TOPUP_COUNT);
                    //Chờ xử lý nạp tiếp
                    util.ShowWaitScreen();
                    Thread.Sleep(GlobalVariables.SLEEP_TIME_TOPUPBATCH_ERROR);
                    util.CloseWaitScreen();
                }
                util.ShowWaitScreen();
                // The pause between items applies after successes and failures alike.
                Thread.Sleep(GlobalVariables.SLEEP_FOREACH_TOPUPBATCH);
                util.CloseWaitScreen();
            }
            util.CloseWaitScreen();
            // Discards any items left after an early stop.
            QUEUE_TOPUPBATCH.Clear();
            // Goes through Invoke so the change is made on the button's UI thread.
            TopupBatchObject.btnExecute.Invoke(
                    new MethodInvoker(() =>
                    {
                        //Enable Execute Button
                        TopupBatchObject.btnExecute.Enabled = true;
                    }));
            if (textFileToWrite != null)
            {
                textFileToWrite.Flush();
                textFileToWrite.Close();
            }
            QUEUE_TOPUPBATCH.Clear();
            // Aborting the current thread means control never returns normally to the caller.
            Thread.CurrentThread.Abort();
        }
    }
}
