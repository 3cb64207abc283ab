/*
 * Singleton registry of background threads started from delegates. netThread holds the list index
 * of the most recently started thread, or -1 when none is tracked, and both stop methods abort
 * threads and reset that index.
 */
using System;
using System.Collections.Generic;
using System.Threading;

public class ThreadManger
{
    public static ThreadManger tm = new ThreadManger();
	private int threadNum = 0;
    private List<Thread> threadList = new List<Thread>();

    public int  GetnetThread()
    {
        return netThread;
    }

    public void StartNetThread(Action callback)
    {
        Thread thread = new Thread(new ThreadStart(callback));
        thread.IsBackground = true;
        // Count before the Add equals the index this thread will occupy in the list.
        netThread = threadList.Count;
        thread.Start();
        threadNum ++;
    
        threadList.Add(thread);
    }

    public void StopAllthread()
    {
        for(int i = 0 ; i < threadList.Count;++i)
        {
            threadList[i].Abort();
        }
        threadList.Clear();

        netThread = -1;
    }

    public void StopNetThread()
    {
        if (netThread >= 0 && threadList.Count > netThread)
        {
            threadList[netThread].Abort();
            threadList.RemoveAt(netThread);
        }

        netThread = -1;
    }

	int netThread = -1;
}
