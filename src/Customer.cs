/*
 * Drives one restaurant customer from arrival to departure. customerArriveAtResturent places it at
 * the entrance, and placementOnSeating asks CustomerManager for a free table, then a free bench,
 * and otherwise sends it home. Walking is a chain of LeanTween moves whose completion callbacks
 * start the next leg. Table routes run hop by hop over a ring of table nodes chosen by
 * shortestPathAlgorithm, bench routes run over bench nodes, and each route ends in
 * playerReachedOnTable or playerReachedOnBench. The flags decide what happens on arrival, so they
 * must be set before a walk starts; commonThingsOnCustomerSendBack clears them when the customer
 * leaves. A patience coroutine counts down while the customer waits and halves the reward once
 * half the time is gone.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Customer : MonoBehaviour
{
    [Header("Managers")]
    public CustomerManager customerManager;
    public Chair chair;
    public Bench bench;
    public Car car;
    
    [Header("GameObjects")]
    public GameObject sourceNode;
    public GameObject[] enterPosition;
    public GameObject[] exitPosition;
    /// <summary>
    /// Ring of table-path nodes addressed by node index; shortestPathAlgorithm produces indexes
    /// from 0 to tableNodeIndexes.Length - 1, and those are used directly into this array.
    /// </summary>
    public GameObject[] tableNodeObjects;
    /// <summary>
    /// Bench-path waypoints; the values stored in benchNodeIndexes pick entries of this array when
    /// bench routes are built.
    /// </summary>
    public GameObject[] benchNodeObjects;
    public GameObject archPosition;
    public Sprite[] expressions;

    /// <summary>
    /// Node indexes of the route being walked; movementCounter points at the current hop, and the
    /// list is cleared when a walk finishes so the next route can be appended to an empty list.
    /// </summary>
    public List<int> shortestPathList = new List<int>();
    public List<Item> orderListCustomer = new List<Item>();
    [Header("Other Variables")]
    public int sourceIndex, destinitionIndex;
    public int[] tableNodeIndexes, benchNodeIndexes;
    public float reward;
    /// <summary>
    /// 1 while patience is above half, 2 after that; the reward is divided by it, so a late
    /// customer pays half.
    /// </summary>
    public int customerState;
    /// <summary>
    /// Patience in seconds; the timer takes one unit off per second.
    /// </summary>
    public float time;


    Coroutine customerWaitCoroutine;
    
    public bool isMale, isCarCustomer, iscustomerRoaming, isCustomerGoingHome, isCustomerWaiting, isSeatedOnTable, isSeatedOnBench,
        isTableFound, isTimeOut, isRoundingInTable, isTimeStarted, isInResturent;
    
    /// <summary>
    /// movementCounter indexes shortestPathList for the current hop; timeToReachOnFirstNode is the
    /// duration of the first leg for car customers when there is more than one entry point.
    /// </summary>
    public int movementCounter, timeToReachOnFirstNode;
    public Animator playerAnimation;
    public float PlayerSpeed = 5;
    
    public void customerArriveAtResturent(List<Item> orderList)
    {
        // The customer keeps the list passed in rather than a copy, so later changes the caller
        // makes to that list show up here.
        orderListCustomer.Clear();
        orderListCustomer = orderList;
        isInResturent = true;
        gameObject.SetActive(true);
        // Every arrival starts at the first entry point, even when the customer is being reused
        // after an earlier visit, and walks the ring from the node it joins it at: 0 from the car,
        // 4 on foot.
        transform.position = enterPosition[0].transform.position;
        sourceIndex = isCarCustomer ? 0 : 4;
        sourceNode = tableNodeObjects[sourceIndex];
        // false means the customer is still at the entrance, so placementOnSeating runs the entry
        // walk before routing.
        placementOnSeating(false);
    }

    /// <summary>
    /// Moves a waiting bench customer onto the table ring. The patience timer is stopped and the
    /// bench is freed, and after the three-leg walk (bench node 1, bench node 0, table node 4)
    /// placementOnSeating(true) searches for a table again. If none is free by then, the customer
    /// is routed as in the bench or going-home cases.
    /// </summary>
    public void sendCustomerToTableFromBench()
    {
        stopTime();
        isSeatedOnBench = false;
        // The walk ends on table node 4, so the route search starts from there.
        sourceIndex = 4;
        sourceNode = tableNodeObjects[4];
        changeCanvasAndParent();
        playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkLeft);
        LeanTween.move(gameObject, benchNodeObjects[1].transform.position, 2f).setOnComplete(() =>
        {
            playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkFront);
            // Drawn at order 1 on this leg and back at 3 for the last leg; changeLayer then
            // adjusts the order from the position.
            transform.GetComponent<Canvas>().sortingOrder = 1;
            LeanTween.move(gameObject, benchNodeObjects[0].transform.position, 3f).setOnComplete(() =>
            {
                transform.GetComponent<Canvas>().sortingOrder = 3;
                playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkLeft);
                LeanTween.move(gameObject, tableNodeObjects[4].transform.position, 1f).setOnComplete(() =>
                {
                    changeLayer();
                    placementOnSeating(true);
                });
            });
        });
    }
    
    /// <summary>
    /// Chooses where the customer goes, in priority order: a free table, else a free bench, else
    /// home. searchedForPath is true when the customer already stands on table node 4 after leaving
    /// the bench, and false when it is still at the entrance and must first walk in.
    /// </summary>
    public void placementOnSeating(bool searchedForPath)
    {
        if (customerManager.isAnyTebleFree())
        {
            isTableFound = true;
            // The free table's index doubles as the ring node to walk to.
            destinitionIndex = customerManager.whichTableIsFree();
            iscustomerRoaming = true;
            
            if (searchedForPath)
            {
                moveTowards(destinitionIndex);
            }
            else if (isCarCustomer)
            {
                // With a single entry point the car customer walks straight down to node 0;
                // otherwise it first walks to enterPosition[1] over timeToReachOnFirstNode
                // seconds.
                if (enterPosition.Length == 1)
                {
                    playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkDown);
                    LeanTween.move(gameObject, tableNodeObjects[0].transform.position, 2f).setOnComplete(() =>
                    {
                        moveTowards(destinitionIndex);
                    });
                }
                else
                {
                    playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkLeft);
                    LeanTween.move(gameObject, enterPosition[1].transform.position, timeToReachOnFirstNode).setOnComplete(() =>
                    {
                        playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkDown);
                        LeanTween.move(gameObject, tableNodeObjects[0].transform.position, 2f).setOnComplete(() =>
                        {
                            moveTowards(destinitionIndex);
                        });
                    });
                }
            }
            else
            {
                // Walk-in customers enter through enterPosition[1] and [2] and join the ring at
                // node 4, which is where moveTowards starts because sourceIndex was set to 4 on
                // arrival.
                playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkFront); 
                changeLayer();
                LeanTween.move(gameObject, enterPosition[1].transform.position, 6f).setOnComplete(() =>
                {
                    transform.GetComponent<Canvas>().sortingOrder = 1;
                    LeanTween.move(gameObject, enterPosition[2].transform.position, 2f).setOnComplete(() =>
                    {
                        transform.GetComponent<Canvas>().sortingOrder = 3;
                        playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkLeft);
                        LeanTween.move(gameObject, tableNodeObjects[4].transform.position, 1f).setOnComplete(() =>
                        {
                            changeLayer();
                            moveTowards(destinitionIndex);
                        });
                    }); 
                });
            }
        }
        else if (customerManager.isAnyBenchFree())
        {
            isTableFound = false;
            
            if (searchedForPath)
            {
                // The customer is already on node 4 with destination 4, so moveTowards yields the
                // one-node path [4]. Because isTableFound is false and iscustomerRoaming is true,
                // playerReachedOnTable then sends the customer along the bench path.
                iscustomerRoaming = true;
                destinitionIndex = 4;
                changeLayer();
                moveTowards(destinitionIndex);
            }
            else
            {
                if(isCarCustomer)
                    {playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkDown);}
                else
                    {playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkFront);}
                
                // The route is appended, so shortestPathList must be empty here; car customers get
                // three bench nodes and walk-ins two.
                makeShortestPartList();
                movePlayerToBench();
            }
        }
        else
        {
            //level fail code is here
            print("Level Failed");
            // Going home with destination 4: after the walk, playerReachedOnTable sees
            // isCustomerGoingHome and runs the exit for the customer's type.
            isCustomerGoingHome = true;
            destinitionIndex = 4;
            if (isCarCustomer)
            {
                if (enterPosition.Length == 1)
                {
                    playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkFront);
                    // With one entry point the car customer heads to bench node 1 before routing
                    // to node 4.
                    LeanTween.move(gameObject, benchNodeObjects[1].transform.position, 2f).setOnComplete(() =>
                    {
                        moveTowards(destinitionIndex);
                    });
                }
                else
                {
                    playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkLeft);
                    LeanTween.move(gameObject, enterPosition[1].transform.position, timeToReachOnFirstNode).setOnComplete(() =>
                    {
                        playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkDown);
                        LeanTween.move(gameObject, tableNodeObjects[0].transform.position, 2f).setOnComplete(() =>
                        {
                            moveTowards(destinitionIndex);
                        });
                    });
                } 
            }
            else 
            {
                playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkFront);
                changeLayer();
                LeanTween.move(gameObject, enterPosition[1].transform.position, 2f).setOnComplete(() =>
                {
                    transform.GetComponent<Canvas>().sortingOrder = 1;
                    LeanTween.move(gameObject, enterPosition[2].transform.position, 2f).setOnComplete(() =>
                    {
                        changeLayer();
                        playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkLeft);
                        LeanTween.move(gameObject, tableNodeObjects[4].transform.position, 1f).setOnComplete(() =>
                        {
                            changeLayer();
                            moveTowards(destinitionIndex);
                        }); 
                    });
                });
            }
        }
    }

    /// <summary>
    /// Bench route from the entrance: car customers start from the bench node at
    /// benchNodeIndexes[0], while walk-ins skip it and start at index 1.
    /// </summary>
    public void makeShortestPartList()
    {
        if (isCarCustomer)
        {
            shortestPathList.Add(benchNodeIndexes[0]);
            shortestPathList.Add(benchNodeIndexes[1]);
            shortestPathList.Add(benchNodeIndexes[2]);
        }
        else
        {
            shortestPathList.Add(benchNodeIndexes[1]);
            shortestPathList.Add(benchNodeIndexes[2]);
        }
    }

    /// <summary>
    /// Full three-node bench route, used by customers redirected from the table ring, who stand on
    /// node 4 when it is built.
    /// </summary>
    public void makeShortestPathListForRoamingCustomers()
    {
        shortestPathList.Add(benchNodeIndexes[0]);
        shortestPathList.Add(benchNodeIndexes[1]);
        shortestPathList.Add(benchNodeIndexes[2]);
    }

    /// <summary>
    /// Releases whatever seat the customer holds and puts it back under CustomerManager at sorting
    /// order 3 so it can walk again. A chair is released before sendCustomerIfSeatedOnBench is
    /// called. A bench is freed only when there is no chair reference, and with neither, only the
    /// reparenting and sorting happen.
    /// </summary>
    public void changeCanvasAndParent()
    {
        if (chair != null)
        {
            chair.chairIsFree();
            customerManager.sendCustomerIfSeatedOnBench();
            transform.position = chair.tableChairPosition.transform.position;
        }
        else if (bench != null)
        {
            bench.benchIsFree();
            transform.position = bench.customerDestinition.transform.position;
        }

        transform.SetParent(customerManager.transform);
        transform.GetComponent<Canvas>().overrideSorting = true;
        transform.GetComponent<Canvas>().sortingOrder = 3;
    }
    
    public void moveTowards(int destinitionIndex)
    {
        // Cancels any running tween on this object first, so a stale completion callback cannot
        // start another hop.
        LeanTween.cancel(gameObject);

        // When the customer is already on the destination, the path is just that node, so
        // movePlayerToTable always has at least one hop; that node is appended, which relies on
        // the list having been cleared.
        if (sourceIndex != destinitionIndex)
        {
            shortestPathList = shortestPathAlgorithm(destinitionIndex);
        }
        else
        {
            shortestPathList.Add(destinitionIndex);
        }
        
        movementCounter = 0;
        movePlayerToTable();
    }


    /// <summary>
    /// Sets the draw order from the customer's height relative to the arch. On the table ring it
    /// only raises the order to 3 above the arch, while a customer without a table gets 1 above the
    /// arch and 3 below. A customer that has a table but is not on the ring is left unchanged.
    /// </summary>
    public void changeLayer()
    {
        if (isRoundingInTable)
        {
            if (transform.position.y > archPosition.transform.position.y)
                transform.GetComponent<Canvas>().sortingOrder = 3;
            
        }
        else if(!isTableFound)
        { 
            if (transform.position.y > archPosition.transform.position.y)
                transform.GetComponent<Canvas>().sortingOrder = 1;
            else 
                transform.GetComponent<Canvas>().sortingOrder = 3;
        }
    }


    /// <summary>
    /// Walks one hop per call: it turns to face the next node, makes that node the new source and
    /// tweens there at PlayerSpeed, with setSpeed replacing the 0.3 s duration. The completion
    /// callback calls this method again until the path is used up, then clears the list and calls
    /// playerReachedOnTable. Example: path [5,6,7] gives three tweens with sourceIndex 5, 6, then 7
    /// before arrival.
    /// </summary>
    public void movePlayerToTable()
    {
        isRoundingInTable = true;
        // Length is captured before walking; the list is not changed during the walk.
        int pathLength = shortestPathList.Count;
        changeLayer();
        changeDirections(sourceNode, tableNodeObjects[shortestPathList[movementCounter]]);
        sourceIndex = shortestPathList[movementCounter];
        sourceNode = tableNodeObjects[shortestPathList[movementCounter]];
        LeanTween.move(gameObject, 
                tableNodeObjects[shortestPathList[movementCounter]].transform.position,
                    0.3f)
                            .setSpeed(PlayerSpeed).setOnComplete(() =>
                            {
                                movementCounter++;
                                if (movementCounter < pathLength)
                                {
                                    LeanTween.cancel(transform.gameObject);
                                    movePlayerToTable();
                                    changeLayer();
                                }
                                else
                                {
                                    movementCounter = 0;
                                    changeLayer();
                                    shortestPathList.Clear();
                                    playerReachedOnTable();
                                }
                            });
    }

    /// <summary>
    /// Same hop-by-hop walk as movePlayerToTable but over bench nodes, with isRoundingInTable false
    /// so changeLayer uses the off-ring rule; the end of the route calls playerReachedOnBench.
    /// </summary>
    public void movePlayerToBench()
    {
        isRoundingInTable = false;
        int pathLength = shortestPathList.Count;
        changeLayer();
        changeDirections(sourceNode, benchNodeObjects[shortestPathList[movementCounter]]);
        sourceIndex = shortestPathList[movementCounter];
        sourceNode = benchNodeObjects[shortestPathList[movementCounter]];
        LeanTween.move(gameObject, 
                benchNodeObjects[shortestPathList[movementCounter]].transform.position,
                    0.3f)
                            .setSpeed(PlayerSpeed).setOnComplete(() =>
                            {
                                movementCounter++;
                                if (movementCounter < pathLength)
                                {
                                    LeanTween.cancel(transform.gameObject);
                                    movePlayerToBench();
                                    changeLayer();
                                }
                                else
                                {
                                    movementCounter = 0;
                                    changeLayer();
                                    shortestPathList.Clear();
                                    playerReachedOnBench();
                                }
                            });
    }

    
    public void playerReachedOnBench()
    {
        customerManager.playerReachedOnBench(gameObject);
    }

    
    /// <summary>
    /// Maps the direction PathNodes reports from one node to the other onto the walk animation: 0
    /// down, 1 front, 2 right, 3 left. Any other value leaves the current animation playing.
    /// </summary>
    public void changeDirections(GameObject sourcePosition, GameObject destinationObject)
    {
        int getDirection = sourcePosition.GetComponent<PathNodes>().returnDirection(destinationObject);

        if (getDirection == 0)
        {
            playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkDown);
        } else if (getDirection == 1)
        {
            playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkFront);
        }else if (getDirection == 2)
        {
            playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkRight);
        }else if (getDirection == 3)
        {
            playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkLeft);
        }
    }

    /// <summary>
    /// Walks the ring both ways from sourceIndex and returns the shorter list of nodes to visit,
    /// excluding the start and including the destination; on a tie the anticlockwise route wins.
    /// Example with 8 nodes, source 1 and destination 6: clockwise gives [2,3,4,5,6] (5 nodes) and
    /// anticlockwise gives [0,7,6] (3 nodes), so the anticlockwise list is returned.
    /// </summary>
    public List<int> shortestPathAlgorithm(int destinitionIndex)
    {
        List<int> onClockWise = new List<int>();
        List<int> onAntiClockWise = new List<int>();

        int nodeIndex = sourceIndex;
        
        while (nodeIndex != destinitionIndex)
        {
            nodeIndex = nodeIndex + 1;
            if (nodeIndex == tableNodeIndexes.Length)
            {
                nodeIndex = 0;
            }

            onClockWise.Add(nodeIndex);
        }
        
        nodeIndex = sourceIndex;
        while (nodeIndex != destinitionIndex)
        {
            nodeIndex = nodeIndex - 1;
            if (nodeIndex < 0)
            {
                // Going below 0 sets the index to Length without recording it; the next decrement
                // lands on Length - 1, the last node, which is recorded.
                nodeIndex = tableNodeIndexes.Length;
            }
            else
            {
                onAntiClockWise.Add(nodeIndex);
            }
        }
        
        if (onClockWise.Count < onAntiClockWise.Count)
        {
            return onClockWise;
        }
        else
        {
            return onAntiClockWise;
        }
    }


    /// <summary>
    /// Starts the walk back to the car along exitPosition, with timeToLeave as the duration of each
    /// leg.
    /// </summary>
    public void exitOfCarCustomer(float timeToLeave)
    {
        transform.GetComponent<Canvas>().sortingOrder = 1;
        playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkFront);
        StartCoroutine(carCustomerReachOnCar(timeToLeave));
    }

    /// <summary>
    /// Each leg is a tween of timeToLeave seconds, and the coroutine waits the same time before
    /// turning toward the next point. For a bench customer the duration drops by 3 after each leg,
    /// for example 6 then 3 seconds. After the last point the flags are reset, the object is
    /// hidden, the chair is dropped and car.customerArrivedInCar is notified.
    /// </summary>
    IEnumerator carCustomerReachOnCar(float timeToLeave)
    {
        isCustomerWaiting = false;
        for (int i = 0; i < exitPosition.Length; i++)
        {
            LeanTween.move(transform.gameObject, exitPosition[i].transform.position, timeToLeave);
            yield return new WaitForSeconds(timeToLeave);
            if (i != exitPosition.Length - 1)
            {
                changeDirections(exitPosition[i], exitPosition[i + 1]);
            }

            if (isSeatedOnBench)
            {
                timeToLeave -= 3;
            }
        }
        
        commonThingsOnCustomerSendBack();
        transform.gameObject.SetActive(false);
        chair = null;
        isInResturent = false;
        car.customerArrivedInCar();
    }

    /// <summary>
    /// Walk-in exit: to bench node 1 in 2 s, then to exitPosition[0] in 6 s, after which the flags
    /// are reset and the object is hidden.
    /// </summary>
    public void exitOfNonCarCustomer()
    {
        isCustomerWaiting = false;
        LeanTween.move(gameObject, benchNodeObjects[1].transform.position, 2f).setOnComplete(() =>
        {
            playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkDown);
            changeLayerForNoCarcustomerGoing();
            LeanTween.move(gameObject, exitPosition[0].transform.position, 6f).setOnComplete(() =>
            {
                commonThingsOnCustomerSendBack();
                transform.gameObject.SetActive(false);
                chair = null;
            });
        });
    }

    /// <summary>
    /// Acts only while the customer is going home; exactly at the arch's height the order is left
    /// as it was.
    /// </summary>
    public void changeLayerForNoCarcustomerGoing()
    {
        if(transform.position.y > archPosition.transform.position.y && isCustomerGoingHome)
            transform.GetComponent<Canvas>().sortingOrder = 1;
        else if(transform.position.y < archPosition.transform.position.y && isCustomerGoingHome)
            transform.GetComponent<Canvas>().sortingOrder = 3;
    }

    /// <summary>
    /// Stops the patience coroutine only while it is running: before customerStartedWaiting there
    /// is none, and after a timeout it has already ended.
    /// </summary>
    public void stopTime()
    {
        if(isTimeStarted && !isTimeOut)
            StopCoroutine(customerWaitCoroutine);
    }
    
    public void customerStartedWaiting()
    {
        customerWaitCoroutine = StartCoroutine(runTimerOfPatienceBar());
    }
    
    /// <summary>
    /// Counts patience down once per second and pushes the remaining fraction to the chair's
    /// patience bar. Example with time 10: the bar shows 1.0, 0.9 and so on, and customerState
    /// becomes 2 when 5 remain. At 0 the loop ends after about 10 seconds, the manager is told,
    /// isTimeOut is set so stopTime no longer tries to stop it, and customerTimeOver sends the
    /// customer away.
    /// </summary>
    IEnumerator runTimerOfPatienceBar()
    {
        isTimeStarted = true;
        iscustomerRoaming = false;
        float timeToDecrease = time;
        float halfTime = time / 2;
        float realTime = timeToDecrease;
        float ratioOfPatienceBar = timeToDecrease / realTime;
        int voiceCounter = 0;
        customerState = 1;
        while (true)
        {
            voiceCounter++;
            if(voiceCounter == 15)
                voiceCounter = 0;
            
            if (timeToDecrease <= halfTime)
                customerState = 2;
            ratioOfPatienceBar = timeToDecrease / realTime;
            if(chair != null)
                chair.patienceBarRatio(ratioOfPatienceBar);
            if (timeToDecrease <= 0)
                break;
            timeToDecrease -= 1f;
            yield return new WaitForSeconds(1f);
        }
        customerManager.customerTimeOutAndLeave();
        isTimeOut = true;
        customerTimeOver();
    }

    public void customerHasEatenAll()
    {
        StartCoroutine(delayInCustomerAteAll());
    }

    IEnumerator delayInCustomerAteAll()
    {
        // The int overload of Random.Range excludes the maximum, so the customer lingers 2, 3 or 4
        // seconds.
        float timeToLeave = UnityEngine.Random.Range(2, 5);
        stopTime();
        yield return new WaitForSeconds(timeToLeave);
        customerTimeOver();
        if(chair != null)
            chair.playPArticles();
        // Reward 100 pays 100 when served in the first half of patience (state 1) and 50 after it
        // (state 2).
        customerManager.giveRewardToCustomer(reward/customerState);
    }

    /// <summary>
    /// Sends the customer away according to where it sits. Bench customers walk off directly; table
    /// customers walk the ring to node 0 (car) or 4 (walk-in) with isCustomerGoingHome set, so
    /// playerReachedOnTable runs the exit. A customer on neither a bench nor a table is left as is,
    /// and the table branches read the chair, so it must still be set.
    /// </summary>
    public void customerTimeOver()
    {
        if (isCarCustomer && isSeatedOnBench)
        {
            playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkLeft);
            changeCanvasAndParent();
            LeanTween.move(gameObject, benchNodeObjects[1].transform.position, 2f).setOnComplete(() =>
            {
                transform.GetComponent<Canvas>().sortingOrder = 1;
                changeLayer();
                // 6 seconds per leg, shortened by 3 per leg because the customer is still flagged
                // as seated on the bench.
                exitOfCarCustomer(6);
            });
        }else if (!isCarCustomer && isSeatedOnBench)
        {
            playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkLeft);
            changeCanvasAndParent();
            exitOfNonCarCustomer();
        }
        else if (isCarCustomer && isSeatedOnTable)
        {
            isCustomerGoingHome = true;
            destinitionIndex = 0;
            changeCanvasAndParent();
            playerAnimation.SetInteger(GameConstants.stateOfPlayer, chair.upNumberForWalkCar);
            moveTowards(destinitionIndex);
        }
        else if (!isCarCustomer && isSeatedOnTable)
        {
            isCustomerGoingHome = true;
            destinitionIndex = 4;
            changeCanvasAndParent();
            playerAnimation.SetInteger(GameConstants.stateOfPlayer, chair.upNumberForWalkNonCar);
            moveTowards(destinitionIndex);
        }
    }
    
    /// <summary>
    /// Runs on arrival at the end of a ring walk. The checks run in priority order: going home,
    /// then a found table, which is handed to the manager with the table index, then roaming
    /// customers, who continue to the bench.
    /// </summary>
    public void playerReachedOnTable()
    {
        if (isCustomerGoingHome)
        {
            if (isCarCustomer)
            {
                // Car customers leave from node 0 along exitPosition with 3-second legs.
                exitOfCarCustomer(3f);
            }
            else
            {
                // Walk-ins first step right to bench node 0 before the common walk-in exit.
                playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkRight);
                LeanTween.move(gameObject, benchNodeObjects[0].transform.position, 2f).setOnComplete(() =>
                {
                    playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkDown);
                    changeLayerForNoCarcustomerGoing();
                    exitOfNonCarCustomer();
                });
            }
        }
        else if (isTableFound)
        {
            customerManager.playerReachedOnTable(destinitionIndex, gameObject);
        }
        else if(iscustomerRoaming)
        {
            playerAnimation.SetInteger(GameConstants.stateOfPlayer, GameConstants.walkRight);
            makeShortestPathListForRoamingCustomers();
            movePlayerToBench();
        }
    }

    /// <summary>
    /// Clears the flags that drive routing and the patience timer, so a reused customer object
    /// starts its next visit without leftover state.
    /// </summary>
    public void commonThingsOnCustomerSendBack()
    {
        isTimeOut = false;
        iscustomerRoaming = false;
        isCustomerGoingHome = false;
        isCustomerWaiting = false;
        isSeatedOnTable = false;
        isSeatedOnBench = false;
        isTableFound = false;
        isRoundingInTable = false;
        isTimeStarted = false;
        isInResturent = false;
    }
}
