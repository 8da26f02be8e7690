/*
 * Scales a particle effect and all its child systems by ScaleSize once, at start. Awake records
 * each system's original start size and, when it has a renderer, its length and velocity scales,
 * all in one flat list. Start sets the transform scale and multiplies those recorded values by
 * ScaleSize.
 */
using System.Collections.Generic;
using UnityEngine;

// 一个给带有particle systems的物体动态设置大小的脚本组件。

public class ScaleParticles : MonoBehaviour
{

    public float ScaleSize = 1;

    // 初始化粒子大小储存
    private List<float> initialSizes = new List<float>();

    // Use this for initialization
    void Awake()
    {
        // 获取全部的粒子系统组件（包括子物体）
        ParticleSystem[] systems = gameObject.GetComponentsInChildren<ParticleSystem>();

        // 把全部的粒子初始大小存入数组
        foreach (var system in systems)
        {
            initialSizes.Add(system.startSize);

            // 然后检查它的渲染组件，同样记录它的大小
            var renderer = system.GetComponent<ParticleSystemRenderer>();
            if (renderer)
            {
                initialSizes.Add(renderer.lengthScale);
                initialSizes.Add(renderer.velocityScale);
            }
        }
    }


    void Start()
    {
        // 调整粒子大小时，先调整容器大小
        gameObject.transform.localScale = new Vector3(ScaleSize, ScaleSize, ScaleSize);

        // 调整粒子大小到同样的尺寸
        int counter = 0;
        ParticleSystem[] systems = gameObject.GetComponentsInChildren<ParticleSystem>();
        // Reads in the same order Awake wrote, one or three entries per system, so adding or
        // removing child systems between Awake and Start misaligns the index; with ScaleSize 2, a
        // start size of 0.5 becomes 1.
        foreach (var system in systems)
        {
            // 记住索引
            system.startSize = initialSizes[counter++] * ScaleSize;

            // 异议和粒子系统相似，如果粒子有移动速度，也些要调整移动速度
            var renderer = system.GetComponent<ParticleSystemRenderer>();
            if (renderer)
            {
                renderer.lengthScale = initialSizes[counter++] * ScaleSize;
                renderer.velocityScale = initialSizes[counter++] * ScaleSize;
            }
        }
    }
}
